namespace C1.Win.C1Chart
{
	using System.Drawing;
	using System.ComponentModel;
	using C1.Win.C1ChartBase;

	/// <summary>
	/// The header or footer of a chart: the public face of its baseChartTitle.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Title
	{
		private baseChartTitle _owner;
		private Style _style;

		internal Title(baseChartTitle owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// A detached title that holds settings only, as the chart's property bag keeps them.
		/// </summary>
		internal Title() : this(new baseChartTitle(null, null))
		{
		}

		/// <summary>
		/// Wraps a base title; a null base title gives null.
		/// </summary>
		internal static Title FromBaseTitle(baseChartTitle owner)
		{
			return owner == null ? null : new Title(owner);
		}

		internal baseChartTitle baseTitle
		{
			get { return _owner; }
		}

		/// <summary>Gets or sets the side of the chart the title stands on.</summary>
		[LocalizedDescription("Gets or sets the general positioning of the object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public CompassEnum Compass
		{
			get { return (CompassEnum)_owner.Compass; }
			set { _owner.Compass = (C1ChartBase.CompassEnum)value; }
		}

		/// <summary>Gets or sets the location of the title in client coordinates.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point Location
		{
			get { return _owner.Location; }
			set { _owner.Location = value; }
		}

		/// <summary>Gets or sets the size of the title in client coordinates.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size Size
		{
			get { return _owner.Size; }
			set { _owner.Size = value; }
		}

		/// <summary>Gets or sets the default location; negative values let the chart place the title.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point LocationDefault
		{
			get { return _owner.LocationDefault; }
			set { _owner.LocationDefault = value; }
		}

		/// <summary>Gets or sets the default size; negative values let the chart size the title.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size SizeDefault
		{
			get { return _owner.SizeDefault; }
			set { _owner.SizeDefault = value; }
		}

		/// <summary>Gets or sets the text of the title.</summary>
		[LocalizedDescription("Gets or sets the primary text of the object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Text
		{
			get { return _owner.Text; }
			set { _owner.Text = value; }
		}

		/// <summary>Gets the style of the title.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Style Style
		{
			get
			{
				if (_style == null)
					_style = Style.FromBaseStyle(_owner.StyleReference);
				return _style;
			}
		}

		/// <summary>Gets or sets whether the title is shown.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Visible
		{
			get { return _owner.Visible; }
			set { _owner.Visible = value; }
		}

		/// <summary>Gets or sets the image shown with the title.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image Image
		{
			get { return _owner.StyleReference.Image; }
			set { _owner.StyleReference.Image = value; }
		}

		/// <summary>Gets or sets the tooltip text of the title.</summary>
		public string TooltipText
		{
			get { return _owner.TooltipText; }
			set { _owner.TooltipText = value; }
		}
	}

	/// <summary>
	/// The legend of a chart: the public face of its SeriesLegend.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Legend
	{
		private SeriesLegend _owner;
		private Style _style;

		internal Legend(SeriesLegend owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// A detached legend that holds settings only, as the chart's property bag keeps them.
		/// </summary>
		internal Legend() : this(new SeriesLegend(null, null))
		{
		}

		/// <summary>
		/// Wraps a series legend; a null legend gives null.
		/// </summary>
		internal static Legend FromBaseLegend(SeriesLegend owner)
		{
			return owner == null ? null : new Legend(owner);
		}

		internal SeriesLegend baseLegend
		{
			get { return _owner; }
		}

		/// <summary>Gets or sets the side of the chart the legend stands on.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public CompassEnum Compass
		{
			get { return (CompassEnum)_owner.Compass; }
			set { _owner.Compass = (C1ChartBase.CompassEnum)value; }
		}

		/// <summary>Gets or sets the location of the legend in client coordinates.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point Location
		{
			get { return _owner.Location; }
			set { _owner.Location = value; }
		}

		/// <summary>Gets or sets the size of the legend in client coordinates.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size Size
		{
			get { return _owner.Size; }
			set { _owner.Size = value; }
		}

		/// <summary>Gets or sets the default location; negative values let the chart place the legend.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Point LocationDefault
		{
			get { return _owner.LocationDefault; }
			set { _owner.LocationDefault = value; }
		}

		/// <summary>Gets or sets the default size; negative values let the chart size the legend.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Size SizeDefault
		{
			get { return _owner.SizeDefault; }
			set { _owner.SizeDefault = value; }
		}

		/// <summary>Gets or sets the title text of the legend.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Text
		{
			get { return _owner.Text; }
			set { _owner.Text = value; }
		}

		/// <summary>Gets or sets how the legend entries are laid out.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public LegendLayout Orientation
		{
			get { return _owner.Orientation; }
			set { _owner.Orientation = value; }
		}

		/// <summary>Gets the style of the legend.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Style Style
		{
			get
			{
				if (_style == null)
					_style = Style.FromBaseStyle(_owner.StyleReference);
				return _style;
			}
		}

		/// <summary>Gets or sets the tooltip text of the legend.</summary>
		public string TooltipText
		{
			get { return _owner.TooltipText; }
			set { _owner.TooltipText = value; }
		}

		/// <summary>
		/// Finds the group and series whose legend entry lies under the point; false when none does.
		/// </summary>
		public bool SeriesFromCoord(int x, int y, ref int groupIndex, ref int seriesIndex)
		{
			return _owner.HitTestSeries(x, y, ref groupIndex, ref seriesIndex);
		}

		/// <summary>
		/// The rectangle of a series' legend entry, in chart client coordinates.
		/// </summary>
		public Rectangle RectFromSeries(int groupIndex, int seriesIndex)
		{
			return _owner.GetSeriesRect(groupIndex, seriesIndex);
		}

		/// <summary>Gets or sets whether the legend is shown.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Visible
		{
			get { return _owner.Visible; }
			set { _owner.Visible = value; }
		}
	}
}
