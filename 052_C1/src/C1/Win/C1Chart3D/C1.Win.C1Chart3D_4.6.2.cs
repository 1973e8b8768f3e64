/*
 * Holds the settings objects of a 3D chart group: elevation drawing options with cached GDI+ pens
 * and brushes, the group that owns surface, bar, elevation and contour parts, data labels with
 * their collection, and chart styles with a collection that fills in default colors and symbol
 * shapes. Changes travel upward: property setters call NotifyChanges, which forwards to an owning
 * INotifyChanges, and for a group that owner is the Chart3DGroups list. A group reads its chart
 * through the list, so Initialize expects the owner list to be set first. Style objects receive
 * their owner from the collection on insertion and on every indexed read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D {

	/// <summary>
	/// Chart3DElevation class specifies the mesh, shading and drop line settings of a chart group.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DElevation
	{
		private bool m_dropLines = false;
		private bool m_depthCue = false;
		#region ** internals

		/// <summary>
		/// Drawing objects built from the color fields by RebuildGraphics; the color and
		/// transparency setters then update them in place rather than replacing them.
		/// </summary>
		internal Pen meshTopPen;
		internal Pen meshBottomPen;
		internal SolidBrush shadedTopBrush;
		internal SolidBrush shadedBottomBrush;
		internal SolidBrush grayBrush;

		/// <summary>
		/// ChangeListener's setter stores the owner and also rebuilds every pen and brush from the
		/// current field values.
		/// </summary>
		INotifyChanges _Owner;
		internal INotifyChanges ChangeListener
		{
			set 
			{ 
				_Owner = value;
				RebuildGraphics();
			}
		}
	

        #endregion

		private byte m_transparency = 255;
		private Color m_meshTopColor = Color.Black;
        private Color m_meshBottomColor = Color.Black;
        private Color m_surfaceTopColor = Color.White;
		private Color m_surfaceBottomColor = Color.DarkGray;
		private bool m_isMeshed = true;
		private bool m_isShaded = true;
        
        /// <summary>
        /// This constructor leaves the pens and brushes null, so color setters only store the value
        /// and send no notification until RebuildGraphics runs, for example through ChangeListener.
        /// </summary>
        internal Chart3DElevation()
        {
        }

        internal Chart3DElevation(INotifyChanges owner)
        {
            _Owner = owner;
            RebuildGraphics();
        }

        internal Chart3DElevation(bool isMeshed, bool isShaded, bool dropLines, bool depthCue,
            byte transparency, Color mTopColor, Color mBottomColor, Color stopColor, Color sbottomColor)
        {
            m_isMeshed = isMeshed;
            m_isShaded = isShaded;
            m_dropLines = dropLines;
            m_depthCue = depthCue;
            m_transparency = transparency;
            m_meshTopColor = mTopColor;
            m_meshBottomColor = mBottomColor;
            m_surfaceTopColor = stopColor;
            m_surfaceBottomColor = sbottomColor;
            RebuildGraphics();
        }

		/// <summary>
		/// Mesh pens take the plain mesh colors and ignore transparency; the three brushes combine
		/// the transparency byte as alpha with the RGB of their color. For example, transparency
		/// 128 and a White top color give ARGB (128, 255, 255, 255). A pen width of 0 makes GDI+
		/// draw one-pixel lines whatever the transform.
		/// </summary>
		internal void RebuildGraphics()
		{
			meshTopPen = new Pen(m_meshTopColor, 0f);
			meshBottomPen = new Pen(m_meshBottomColor, 0f);
			shadedTopBrush = new SolidBrush(Color.FromArgb(m_transparency, this.m_surfaceTopColor));
			shadedBottomBrush = new SolidBrush(Color.FromArgb(m_transparency, this.m_surfaceBottomColor));
			grayBrush= new SolidBrush(Color.FromArgb(m_transparency, Color.Gray));
		}

		/// <summary>
		/// Points drop lines.
		/// </summary>
		[LocalizedDescription("Points drop lines")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		[XmlAttribute()]
		public bool DropLines
		{
			get
			{
				return m_dropLines;
			}
			set
			{
				m_dropLines = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Size of point symbols depends on distance.
		/// </summary>
		[LocalizedDescription("Size of point symbols depends on distance")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		[XmlAttribute()]
		public bool DepthCue
		{
			get
			{
				return m_depthCue;
			}
			set
			{
				m_depthCue = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Replaces only the alpha of each existing brush and keeps the RGB it already has; brushes
		/// that have not been built yet are skipped.
		/// </summary>
		private void UpdateTransparency()
		{
			if (this.shadedTopBrush != null)
			{
				this.shadedTopBrush.Color = Color.FromArgb(m_transparency, this.shadedTopBrush.Color);
			}
			if (this.shadedBottomBrush != null)
			{
				this.shadedBottomBrush.Color = Color.FromArgb(m_transparency, this.shadedBottomBrush.Color);
			}
			if (this.grayBrush != null)
			{
				this.grayBrush.Color = Color.FromArgb(m_transparency, this.grayBrush.Color);
			}
		}

		/// <summary>
		/// Gets or sets transparency of data plotting.
		/// </summary>
		[LocalizedDescription("Gets or sets transparency of data plotting")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue((byte)255)]
		[XmlAttribute()]
		public byte Transparency
		{
			get
			{
				return m_transparency;
			}
			set
			{
				// The field is written before UpdateTransparency because that method reads
				// m_transparency.
				m_transparency = value;
				UpdateTransparency();
				NotifyChanges();
			}
		}

		/// <summary>
		/// Mesh top color.
		/// </summary>
		[LocalizedDescription("Mesh top color")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "Black")]
		[XmlAttribute()]
		public Color MeshTopColor
		{
			get
			{
				return m_meshTopColor;
			}
			set
			{
				m_meshTopColor = value;
				// The notification fires only when the pen exists; without graphics the color is
				// just stored and is picked up by the next RebuildGraphics.
				if (meshTopPen != null)
				{
					this.meshTopPen.Color = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Mesh bottom color.
		/// </summary>
		[LocalizedDescription("Mesh bottom color")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "Black")]
		[XmlAttribute()]
		public Color MeshBottomColor
		{
			get
			{
				return m_meshBottomColor;
			}
			set
			{
				m_meshBottomColor = value;
				if (meshBottomPen != null)
				{
					this.meshBottomPen.Color = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Shaded top color.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SurfaceTopColor
		{
			// Hidden alias that reads and writes through ShadedTopColor, so both names share one
			// field and one notification path.
			get
			{
				return ShadedTopColor;
			}
			set
			{
				ShadedTopColor = value;
			}
		}

		/// <summary>
		/// Shaded top color.
		/// </summary>
		[LocalizedDescription("Shaded top color")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "White")]
		[XmlAttribute()]
		public Color ShadedTopColor
		{
			get
			{
				return m_surfaceTopColor;
			}
			set
			{
				m_surfaceTopColor = value;
				if (shadedTopBrush != null)
				{
					// The alpha comes from the current transparency, so a new color keeps the
					// plotted translucency.
					this.shadedTopBrush.Color = Color.FromArgb(m_transparency, value);
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Shaded bottom color.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SurfaceBottomColor
		{
			// Hidden alias for ShadedBottomColor, sharing its field and behaviour.
			get 
			{
				return ShadedBottomColor;
			}
			set 
			{
				ShadedBottomColor = value;
			}
		}

		/// <summary>
		/// Shaded bottom color.
		/// </summary>
		[LocalizedDescription("Shaded bottom color")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(typeof(Color), "DarkGray")]
		[XmlAttribute()]
		public Color ShadedBottomColor
		{
			get
			{
				return m_surfaceBottomColor;
			}
			set
			{
				m_surfaceBottomColor = value;
				if (this.shadedBottomBrush != null)
				{
					this.shadedBottomBrush.Color = Color.FromArgb(m_transparency, value);
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Is plotting meshed.
		/// </summary>
		[LocalizedDescription("Is plotting meshed")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		[XmlAttribute()]
		public bool IsMeshed
		{
			get
			{
				return m_isMeshed;
			}
			set
			{
				m_isMeshed = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Is plotting shaded.
		/// </summary>
		[LocalizedDescription("Is plotting shaded")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		[XmlAttribute()]
		public bool IsShaded
		{
			get
			{
				return m_isShaded;
			}
			set
			{
				m_isShaded = value;
				NotifyChanges();
			}
		}

		private void NotifyChanges()
		{
			if (_Owner != null) 
			{
				_Owner.NotifyChanges();
			}
		}

		/// <summary>
		/// Compares every field with its initializer value; Chart3DGroup.ShouldSerializeElevation
		/// uses it to skip writing an unchanged object. Color.Equals also compares whether a color
		/// is a named color, so black built with Color.FromArgb does not count as the default.
		/// </summary>
		internal bool IsDefault()
		{
			return !m_dropLines && !m_depthCue && m_transparency == 255 && 
                m_meshTopColor.Equals(Color.Black) && m_meshBottomColor.Equals(Color.Black) && m_surfaceTopColor.Equals(Color.White) 
                && m_surfaceBottomColor.Equals(Color.DarkGray) && m_isMeshed && m_isShaded;
		}
	}
}

namespace C1.Win.C1Chart3D {

	/// <summary>
	/// Chart3DGroup class defines the point types used with Chart3D object
	/// along with the plotted data range.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DGroup : INotifyChanges
	{
		/// <summary>
		/// The owning group list, which links the group to the chart control.
		/// </summary>
		private Chart3DGroups _List;

		private Chart3DSurface _surface;
		private Chart3DBar _bar;
		private Chart3DElevation _elevation;
		private Chart3DContour _contour;
		private string m_ID = "";
		private Chart3DTypeEnum m_chartType = Chart3DTypeEnum.Surface;
		/// <summary>
		/// One data object shared by the bar and contour parts; Initialize rebinds both parts to
		/// it.
		/// </summary>
		private Chart3DData m_chartData = new Chart3DData();

		internal Chart3DGroup()
		{

		}

		internal Chart3DGroup(Chart3DGroups list, string id) 
		{
			_List = list;
			m_ID = id;
			Initialize();
		}

		/// <summary>
		/// Creates only the missing parts, then binds each part to this group and to the shared
		/// data on every call, so it can safely run again after the owner changes. It reads
		/// _List.Chart, so the owner list must already be set. The data is notified only when it
		/// has a set and the chart is not saving a template.
		/// </summary>
		internal void Initialize()
		{
			if (_surface == null)
			{
				_surface = new Chart3DSurface();
			}
			if (_bar == null)
			{
				_bar = new Chart3DBar(this, m_chartData);
			}
			if (_elevation == null)
			{
				_elevation = new Chart3DElevation(this);
			}
			if (_contour == null)
			{
				_contour = new Chart3DContour(this, m_chartData);
			}
			_surface.Group = this;
			_bar.Group = this;
			_bar.Data = m_chartData;
			// Assigning ChangeListener also rebuilds the elevation's pens and brushes.
			_elevation.ChangeListener = this;
			_contour.Group = this;
			_contour.Data = m_chartData;
			m_chartData.Chart = _List.Chart;
			if ((m_chartData.Set != null) && (!m_chartData.Chart.savingTemplate))
			{
				m_chartData.NotifyChanges();
			}
		}

		internal Chart3DGroups Owner
		{
			get {return _List;}
			// Changing the owner list reruns Initialize so the parts and the data point at the new
			// chart.
			set { _List = value; Initialize();}
		}

		/// <summary>
		/// Gets the surface object.
		/// </summary>
		[LocalizedDescription("Gets the surface object")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public Chart3DSurface Surface
		{
			get 
			{
				return _surface;
			}
			set 
			{
				_surface = value;
			}
		}

		/// <summary>
		/// Follows the ShouldSerializeX convention used by designer serialization: the property is
		/// written only when this returns true.
		/// </summary>
		public Boolean ShouldSerializeSurface()
		{
			return !_surface.HasNoMesh();
		}

		/// <summary>
		/// Gets the bar object.
		/// </summary>
		[LocalizedDescription("Gets the bar object")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public Chart3DBar Bar
		{
			get 
			{
				return _bar;
			}
			set 
			{
				_bar = value;
			}
		}

		public Boolean ShouldSerializeBar()
		{
			return !_bar.IsDefault();
		}

		/// <summary>
		/// Gets the elevation object.
		/// </summary>
		[LocalizedDescription("Gets the elevation object")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public Chart3DElevation Elevation
		{
			get 
			{
				return _elevation;
			}
			set 
			{
				_elevation = value;
			}
		}

		public Boolean ShouldSerializeElevation()
		{
			return !_elevation.IsDefault();
		}

		/// <summary>
		/// Gets the contour object.
		/// </summary>
		[LocalizedDescription("Gets the contour object")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public Chart3DContour Contour
		{
			get 
			{
				return _contour;
			}
			set 
			{
				_contour = value;
			}
		}

		public Boolean ShouldSerializeContour() 
		{
			return !_contour.IsDefaultContour();
		}

		/// <summary>
		/// Gets or sets type of chart.
		/// </summary>
		[LocalizedDescription("Gets or sets type of chart")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[DefaultValue(Chart3DTypeEnum.Surface)]
		[XmlAttribute()]
		public Chart3DTypeEnum ChartType
		{
			get 
			{
				return m_chartType;
			}
			// Acts only on a real change. It refreshes the data and axis scales, then sends the
			// notification through the contour object when contours or zones are on, and through
			// the owner list otherwise.
			set 
			{
				if (m_chartType != value) 
				{
					m_chartType = value;
					RefreshChart();
					if ((this._contour != null) && (this._contour.IsContoured || this._contour.IsZoned)) 
					{
						this._contour.NotifyChanges();
					}
					else
					{
						this.NotifyChanges();
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the data set, rescales the X, Y and Z axes and flags the view as changed; axis
		/// work is skipped when there is no owner list or the chart is saving a template.
		/// </summary>
		internal void RefreshChart()
		{
			if ((this.ChartData != null) && ((this.ChartData.Set != null)))
				this.ChartData.Set.Refresh();
			if (_List != null && !_List.Chart.savingTemplate)
			{	
				_List.Chart.ChartArea.AxisX.UpdateScale();
				_List.Chart.ChartArea.AxisY.UpdateScale();
				_List.Chart.ChartArea.AxisZ.UpdateScale();
				_List.Chart.ChartArea.View.viewChanged = true;
			}
		}

		/// <summary>
		/// Checks each link in the chain for null before it flags the view, so it is a no-op while
		/// the group is detached.
		/// </summary>
		internal void InvalidateView()
		{
			if (_List != null && _List.Chart != null && _List.Chart.ChartArea != null && _List.Chart.ChartArea.View != null)
			{
				_List.Chart.ChartArea.View.viewChanged = true;
			}
		}
		
		/// <summary>
		/// Gets the chart data object.
		/// </summary>
		[LocalizedDescription("Gets the chart data object")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		public Chart3DData ChartData
		{
			// Returns null while the chart is saving a template, so templates carry no data.
			get 
			{
				if ((_List != null) && (_List.chart != null) && _List.chart.savingTemplate)
				{
					return null;
				}
				return m_chartData;
			}
			set 
			{
				// While a template is being saved, any assigned value is discarded and the field
				// is cleared.
				if ((_List != null) && (_List.chart != null) && _List.chart.savingTemplate)
				{
					m_chartData = null;
					return;
				}
				m_chartData = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			// Without an owner list, the notification is dropped.
			if (this._List != null) 
			{
				_List.NotifyChanges();
			}
		}

		public override string ToString()
		{
			return "Chart3DGroup";
		}
	}
}

namespace C1.Win.C1Chart3D {

	/// <summary>
	/// Chart3DDataLabel.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))] 
	public class Chart3DDataLabel : Notifier, ICloneable
	{
		/// <summary>
		/// The clone copies only text and index and uses the constructor that passes no owner.
		/// </summary>
		object ICloneable.Clone()
		{
			return new Chart3DDataLabel(m_text, m_index);
		}

		private string m_text = "";

		public Chart3DDataLabel()
		{
		}

		internal Chart3DDataLabel(INotifyChanges owner) : base(owner)
		{
		}

		/// <summary>
		/// Writes the fields directly, so no change notification is raised.
		/// </summary>
		internal Chart3DDataLabel(string text, int index) 
		{
			m_text = text;
			m_index = index;
		}

		/// <summary>
		/// Gets or set label text.
		/// </summary>
		[LocalizedDescription("Gets or set label text")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[XmlAttribute()]
		public string Text
		{
			get 
			{
				return m_text;
			}
			set 
			{
				m_text = value;
				NotifyChanges();
			}
		}

		private int m_index = 0;

		/// <summary>
		/// Gets or set index for label.
		/// </summary>
		[LocalizedDescription("Gets or set index for label")]
		[RefreshPropertiesAttribute(RefreshProperties.Repaint)]
		[XmlAttribute()]
		public int Index
		{
			get 
			{
				return m_index;
			}
			set 
			{
				m_index = value;
				NotifyChanges();
			}
		}

		public override string ToString()
		{
			// An empty text shows as "DataLabel" in property grids.
			if (m_text.Length == 0)
				return "DataLabel";
			return m_text;
		}

	}
}

namespace C1.Win.C1Chart3D {

	/// <summary>
	/// Chart3DDataLabelsCollection provides array access to the members of the
	/// Chart3DDataLabel class.
	/// </summary>
	[Editor(typeof(Chart3DDataLabelsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class Chart3DDataLabelsCollection : NotifiersCollection
	{
		/// <summary>
		/// Created without an owner; Chart3DGroups assigns Owner afterwards.
		/// </summary>
		internal Chart3DDataLabelsCollection()
			: base(null)
		{}

		/// <summary>
		/// Chart3DDataLabelsCollection class indexer.
		/// </summary>
		public Chart3DDataLabel this[int index]
		{
			get
			{
				return (Chart3DDataLabel)this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}

		/// <summary>
		/// Chart3DDataLabelsCollection class indexer.
		/// </summary>
		public Chart3DDataLabel this[string text]
		{
			// Linear search that returns the first label whose text matches exactly (ordinal,
			// case-sensitive) and returns null when none matches.
			get
			{
				int n = Count;
				for(int i = 0;i < n;i++)
				{
					Chart3DDataLabel lbl = this[i];
					if (lbl.Text == text)
						return lbl;
				}
				return null;
			}
		}

		public Chart3DDataLabel AddNewLabel()
		{
			Chart3DDataLabel newLabel = new Chart3DDataLabel();
			this.List.Add(newLabel);
			return newLabel;
		}

		public int Add(Chart3DDataLabel label)
		{
			return this.List.Add(label);
		}

		public int Add(int index, string text)
		{
			// Index and Text are set before the label joins the list.
			Chart3DDataLabel newLabel = new Chart3DDataLabel();
			newLabel.Index = index;
			newLabel.Text = text;
			return this.List.Add(newLabel);
		}

		public override string ToString()
		{		
			return Count.ToString(CultureInfo.CurrentCulture)+ " labels";
		}

		public bool Contains(Chart3DDataLabel lbl) 
		{
			return this.List.Contains(lbl);
		}

		public void CopyTo(Chart3DDataLabel[] array, int index) 
		{
			this.List.CopyTo(array, index);
		}

		public int IndexOf(Chart3DDataLabel lbl) 
		{
			return this.List.IndexOf(lbl);
		}

		public void Insert(int index, Chart3DDataLabel lbl) 
		{
			this.List.Insert(index, lbl);
		}

		public void Remove(Chart3DDataLabel lbl)
		{
			this.List.Remove(lbl);
		}
	}
}

namespace C1.Win.C1Chart3D
{

	/// <summary>
	/// to define style.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))] 
	public class Chart3DStyle : Notifier
	{
		private Chart3DSymbolStyle m_sstyle;
		private Chart3DLineStyle m_lstyle;

		/// <summary>
		/// Gives the symbol and line sub-styles the same owner as this style, so their changes
		/// reach the same listener.
		/// </summary>
		protected internal override void SetOwner(INotifyChanges owner)
		{
			base.SetOwner (owner);
			m_sstyle.SetOwner(m_owner);
			m_lstyle.SetOwner(m_owner);
		}

		public Chart3DStyle()
		{
			m_sstyle = new Chart3DSymbolStyle();
			m_lstyle = new Chart3DLineStyle();
		}

		public Chart3DStyle(Chart3DSymbolStyle sstyle, Chart3DLineStyle lstyle)
		{
			m_sstyle = sstyle;
			m_lstyle = lstyle;
		}

		/// <summary>
		/// Gets or sets the SymbolStyle which specifies the color, size, and shape of points in scatter plots.
		/// </summary>
		[LocalizedDescription("Gets or sets the SymbolStyle which specifies the color, size, and shape of points in scatter plots.")]
		public Chart3DSymbolStyle SymbolStyle
		{
			get
			{
				return m_sstyle;
			}
			// The new symbol style gets this style's owner before the change is announced.
			set
			{
				m_sstyle = value;
				if (m_sstyle != null)
					m_sstyle.SetOwner(m_owner);
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the LineStyle which specifies the color, pattern, and thickness of drop lines in scatter plots.
		/// </summary>
		[LocalizedDescription("Gets or sets the LineStyle which specifies the color, pattern, and thickness of drop lines in scatter plots.")]
		public Chart3DLineStyle LineStyle
		{
			get
			{
				return m_lstyle;
			}
			// The new line style gets this style's owner before the change is announced.
			set
			{
				m_lstyle = value;
				if (m_lstyle != null)
					m_lstyle.SetOwner(m_owner);
				NotifyChanges();
			}
		}

		public override string ToString()
		{
			return "Chart3DStyle";
		}
	}
}

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// StylesCollection provide array access to the members of the Chart3DStyle class...
	/// by index.
	/// </summary>
	[Editor(typeof(Chart3DStylesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class Chart3DStylesCollection : NotifiersCollection
	{
		/// <summary>
		/// The group list that styles report to. It is set through Owner2 rather than the base
		/// collection owner.
		/// </summary>
		internal Chart3DGroups owner2;

		internal Chart3DStylesCollection()
			: base(null)
		{}

		internal Chart3DGroups Owner2
		{
			get
			{
				return owner2;
			} 
			set
			{
				owner2 = value;
				// Re-owns every style already in the collection.
				foreach (object item in this)
					((Chart3DStyle)item).SetOwner(owner2);

			}
		}

		public Chart3DStyle this[int index]
		{
			// Range-checks the index and re-applies owner2 on every read, so a style returned here
			// always reports to the current group list.
			get
			{
				if (index < 0 || index >= this.Count)
					throw new IndexOutOfRangeException();
				Chart3DStyle style = (Chart3DStyle)List[index];
				style.SetOwner(owner2);
				return style;
			}
			set
			{
				if (index < 0 || index >= this.Count)
					throw new IndexOutOfRangeException();
				List[index] = value;
				this[index].SetOwner(owner2);
			}
		}

		/// <summary>
		/// Grows the collection on demand. For example, index 3 with Count 1 adds two new styles,
		/// and each one receives palette defaults through OnInsertComplete.
		/// </summary>
		internal Chart3DStyle GetStyleAt(int index)
		{
			// add styles until there's one for this item...
			while (index >= Count)
				AddNewStyle();

			// return the style
			Chart3DStyle style = (Chart3DStyle)List[index];
			style.SetOwner(owner2);
			return style;
		}

		public int Add(Chart3DStyle style)
		{
			int i = this.List.Add(style);
			style.SetOwner(owner2);
			return i;
		}

		public Chart3DStyle AddNewStyle() 
		{
			Chart3DStyle style = new Chart3DStyle();
			this.List.Add(style);
			style.SetOwner(owner2);
			return style;
		}

		/// <summary>
		/// Returns a value from 1 to one less than the number of enum values, cycling with index
		/// and skipping 0. For example, with 6 enum values, index 7 gives 7 % 5 + 1 = 3.
		/// </summary>
		static internal int ComputeSymbolShape(Type type, int index)
		{
			int nSeries = Enum.GetValues(type).Length;
			return index % (nSeries - 1) + 1; // 1-based
		}

		/// <summary>
		/// Wraps index into 1..140 after an offset of 16 and returns the Color static property at
		/// that position in the reflected property list. For example, index 0 gives 17 and index
		/// 124 gives 1.
		/// </summary>
		static internal Color GetPaletteColor(int index)
		{
			Color color = Color.Black;
			index = (index + 16) % 140 + 1; // 1-based

			PropertyInfo pi = color.GetType().GetProperties()[index];
			color =  (Color)pi.GetValue(null, BindingFlags.Instance, null, null, CultureInfo.InvariantCulture);
			return color;
		}

		/// <summary>
		/// Runs after each insertion into the underlying list. Only empty colors and unassigned
		/// shapes are filled in, so values the caller set explicitly are kept. For index 0, the
		/// line color comes from palette slot 7 and the symbol shape becomes 1.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			// handle new series
			base.OnInsertComplete (index, value);
			Chart3DStyle style = null;
			if (value is Chart3DStyle)
				style = (Chart3DStyle)value;
			if (style == null) 
				return;
			
			if (style.LineStyle.Color.IsEmpty)
				style.LineStyle.Color = GetPaletteColor(index + 7);

			// The shapeAssigned flag tells an explicitly chosen shape 0 apart from one that was
			// never set.
			if (style.SymbolStyle.Shape == 0 && !style.SymbolStyle.shapeAssigned)
				style.SymbolStyle.Shape = (SymbolShapeEnum)
					Chart3DStylesCollection.ComputeSymbolShape( style.SymbolStyle.Shape.GetType() , index);

			if (style.SymbolStyle.Color.IsEmpty)
				style.SymbolStyle.Color = GetPaletteColor(index);
		}

		public override string ToString()
		{
			return Count.ToString(CultureInfo.CurrentCulture) + " styles";
		}

		public bool Contains(Chart3DStyle style) 
		{
			return this.List.Contains(style);
		}

		public void CopyTo(Chart3DStyle[] array, int index) 
		{
			this.List.CopyTo(array, index);
		}

		public int IndexOf(Chart3DStyle style) 
		{
			return this.List.IndexOf(style);
		}

		public void Insert(int index, Chart3DStyle style) 
		{
			this.List.Insert(index, style);
		}

		public void Remove(Chart3DStyle style)
		{
			this.List.Remove(style);
		}
	}
}
