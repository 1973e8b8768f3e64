/*
 * Holds one point series of a Chart3DDataSetPoint: its points, label, visibility, line connection
 * flag and style slot. Changes to the point array are pushed to Owner, which rebuilds its flat
 * point index and notifies, while label, visibility and connection changes only notify. The style
 * is resolved lazily. When the series is attached to a chart, StyleSlot indexes the chart's shared
 * styles and EnsureStyleIndex chooses it; when detached, a LocalStyle object is created and used
 * instead.
 */
namespace C1.Win.C1Chart3D
{
	using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Xml.Serialization;

	/// <summary>
	/// Container for point series, which belong to <see cref="Chart3DDataSetPoint"/> data set.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Chart3DPointSeries
	{
		internal int FirstPointIndex;
		internal Chart3DDataSetPoint Owner;
		internal bool IsConnected;
		internal Chart3DStyle LocalStyle;

		/// <summary>
		/// Cached position in Owner's series list, -1 when unknown; RebuildPointIndex refreshes it.
		/// </summary>
		internal int CachedIndex = -1;
		internal string LabelText = "";
		/// <summary>
		/// Starts empty, so Count is 0 for a new series; a null array also counts as 0.
		/// </summary>
		internal Chart3DPoint[] PointArray = new Chart3DPoint[0];
		internal bool IsVisible = true;
		internal int StyleSlot = -1;

		internal int PointCount
		{
			get
			{
				if (PointArray == null)
					return 0;

				return PointArray.Length;
			}
		}

		internal int SeriesIndex
		{
			get
			{
				// The position is looked up once and cached, and without an owner the cache is
				// reset to -1.
				if (CachedIndex == -1 && Owner != null)
				{
					CachedIndex = Owner.SeriesList.IndexOf(this);
				}

				if (Owner == null)
				{
					CachedIndex = -1;
				}

				return CachedIndex;
			}
		}

		internal Chart3DSymbolStyle CurrentSymbolStyle
		{
			get
			{
				// Both style getters dereference Owner.OwnerData.Chart, so they need the series to
				// be attached to a chart.
				EnsureStyleIndex();
				return Owner.OwnerData.Chart.ChartGroups.ChartStyles.GetStyleAt(this.StyleSlot).SymbolStyle;
			}
		}

		internal Chart3DLineStyle CurrentLineStyle
		{
			get 
			{
				EnsureStyleIndex();
				return Owner.OwnerData.Chart.ChartGroups.ChartStyles.GetStyleAt(this.StyleSlot).LineStyle;
			}
		}

		/// <summary>
		/// Creates default point series.
		/// </summary>
		public Chart3DPointSeries()
		{
		}

		internal Chart3DPointSeries(Chart3DDataSetPoint own)
		{
			Owner = own;
			// The new series is not yet in the list, so this sets CachedIndex to -1.
			CachedIndex = Owner.SeriesList.IndexOf(this);
		}
		private void NotifyChanges()
		{
			if(Owner != null)
				Owner.NotifyChanges();
		}

		/// <summary>
		/// Gets string representation of series object.
		/// </summary>
		/// <returns>string representation of series object</returns>
		public override string ToString()
		{
			return LabelText;
		}

		/// <summary>
		/// Gets the series point number.
		/// </summary>
		[LocalizedDescription("Gets the series point number.")]
		[XmlAttribute()]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Count
		{
			get{ return this.PointCount; }
		}

		/// <summary>
		/// Gets or sets the series label.
		/// </summary>
		[LocalizedDescription("Gets or sets the series label.")]
		[XmlAttribute()]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Label
		{
			get 
			{
				return this.LabelText; 
			}
			set
			{
				// Label changes always notify, even when the text is unchanged.
				this.LabelText = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets the series style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets the series style.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Chart3DStyle Style
		{
			get
			{
				// When attached to a chart, the shared style at the ensured index is returned.
				// Otherwise a LocalStyle is created on first use and kept, and ChartData later
				// moves it into the chart's styles.
				if(Owner != null && Owner.OwnerData != null)
				{
					EnsureStyleIndex();
					return Owner.OwnerData.Chart.ChartGroups.ChartStyles.GetStyleAt(this.StyleIndex);
				}

				if(LocalStyle == null)
					LocalStyle = new Chart3DStyle();

				return LocalStyle;
			}
		}

		/// <summary>
		/// Gets or sets the series visibility.
		/// </summary>
		[LocalizedDescription("Gets or sets the series visibility.")]
		[DefaultValue(true)]
		[XmlAttribute()]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Visible
		{
			get{ return IsVisible; }
			set
			{ 
				// Notifies only on an actual change; Connected does the same.
				if(IsVisible != value)
				{
					IsVisible = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the series points are connected with lines.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the series points are connected with lines.")]
		[DefaultValue(false)]
		[XmlAttribute()]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Connected
		{
			get { return IsConnected; }
			set
			{
				if(IsConnected != value)
				{
					IsConnected = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets the series points.
		/// </summary>
		[LocalizedDescription("Gets the series points.")]
		[RefreshProperties(RefreshProperties.All)]
		public Chart3DPoint[] Points
		{
			get{ return PointArray; }
			set 
			{ 
				// The array is kept by reference, so editing its elements afterwards bypasses the
				// rebuild. Only assigning this property or using the indexer setter triggers it.
				PointArray = value;

				if(Owner != null)
				{
					Owner.RebuildPointIndex();
					Owner.NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets tne series point by point number.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Chart3DPoint this[int i]
		{
			get { return PointArray[i]; }
			set
			{ 
				PointArray[i] = value;

				if(Owner != null)
				{
					Owner.RebuildPointIndex();
					Owner.NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the index of the series style.
		/// </summary>
		[XmlAttribute()]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int StyleIndex
		{
			get { return StyleSlot; }
			set { StyleSlot = value; }
		}

		internal void EnsureStyleIndex()
		{
			// Runs only while no slot is assigned. It scans the chart's styles for the first index
			// that no series in Owner uses, or else takes Count, the index the next added style
			// would get. Example: with 3 styles and slots 0 and 2 taken, the slot becomes 1; with
			// all 3 taken it becomes 3. Without a reachable style collection the slot stays -1.
			if (StyleSlot == -1)
			{
				Chart3DStylesCollection stylCol = null;
				if (Owner != null && Owner.OwnerData != null && Owner.OwnerData.Chart != null)
					stylCol = Owner.OwnerData.Chart.ChartGroups.ChartStyles;

				if(stylCol != null)
				{
					for(int i = 0; i < stylCol.Count; i++)
					{
						bool t = false;
						foreach(object serie in Owner.SeriesCollection)
							if(((Chart3DPointSeries)serie).StyleIndex == i)
							{
								t = true;
								break;
							}

							if(!t)
							{
								StyleSlot = i;
								break;
							}
						}						
					}

                    if (StyleSlot == -1 && stylCol != null)
						StyleSlot = Owner.OwnerData.Chart.ChartGroups.ChartStyles.Count;
			}
		}
	}
}
