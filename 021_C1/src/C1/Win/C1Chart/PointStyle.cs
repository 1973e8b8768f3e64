/*
 * Styles individual chart points with a symbol, a line and a fill, plus a label, an offset and a
 * legend flag. It binds to a point by series and point index, by a data-extreme rule, or by a
 * Select event handler. Each setter that changes a value calls NotifyChanges, which forwards to
 * the owning PointStylesCollection only when an owner is set and notification is enabled.
 * Sub-styles are attached back to this instance through SetNotifier or their owner field, so their
 * edits reach the owner the same way. TrySelect raises Select with notification switched off, so
 * property changes made by handlers are not forwarded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1Chart
{
	public class PointStyle : iNotifyChanges, ChartElement2, ICloneable
	{
		private ChartSymbolStyle symbolStyle;
		private ChartLineStyle lineStyle;
		private int seriesIndex;
		private int pointIndex;
		private int offset;
		/// <summary>
		/// Chooses which matching rule PointStylesCollection.FindPointStyle and
		/// GetVisibleLineStyles apply to this style.
		/// </summary>
		private PointStyleSelectionEnum selection;
		/// <summary>
		/// Set by the collection's OnInsert. While it is null, NotifyChanges does nothing and
		/// Select subscriptions adjust no count.
		/// </summary>
		private PointStylesCollection owner;
		private string label;
		/// <summary>
		/// Switched off only while TrySelect raises Select, so changes made inside handlers are not
		/// passed on to the owner.
		/// </summary>
		private bool notifyEnabled;
		private bool legendEntry;
		private FillStyle fillStyle;

		/// <summary>
		/// Backing delegate for Select; HasSelectHandlers reports whether it is non-null, and the
		/// owning collection counts it in customCount.
		/// </summary>
		private event PointStyleSelectEventHandler selectHandlers;

		/// <summary>
		/// Copies the index, selection, offset, label and legend settings, and deep-clones the
		/// symbol and line styles. The cloned styles are re-pointed at the clone, so later edits
		/// notify the clone, not this instance. The clone starts with no owner and no Select
		/// handlers, and it keeps the fresh FillStyle made by its constructor.
		/// </summary>
		object ICloneable.Clone()
		{
			PointStyle clone = new PointStyle();
			clone.legendEntry = this.legendEntry;
			if (lineStyle != null)
			{
				clone.lineStyle = (ChartLineStyle)((ICloneable)lineStyle).Clone();
				clone.lineStyle.SetNotifier(clone);
			}
			clone.offset = this.offset;
			clone.pointIndex = this.pointIndex;
			clone.selection = this.selection;
			clone.seriesIndex = seriesIndex;
			if (symbolStyle != null)
			{
				clone.symbolStyle = (ChartSymbolStyle)((ICloneable)symbolStyle).Clone();
				clone.symbolStyle.SetNotifier(clone);
			}
			clone.label = this.label;
			return clone;
		}

		internal bool HasSelectHandlers
		{
			get { return selectHandlers != null; }
		}

		[LocalizedDescription("Gets or sets the fill style.")]
		[LocalizedCategory("Appearance")]
		public FillStyle FillStyle
		{
			get { return fillStyle; }
			set
			{
				if (fillStyle != value)
				{
					fillStyle = value;
					if (fillStyle != null)
					{
						fillStyle.owner = this;
					}
					NotifyChanges();
				}
			}
		}

		internal PointStylesCollection OwnerCollection
		{
			get { return owner; }
			set { owner = value; }
		}

		/// <summary>
		/// Needs the constructor to have created all three sub-styles first. It sets a dot symbol
		/// and a hidden line (pattern None, also stored as defaultPattern) in the system
		/// control-text colour, then attaches the sub-styles to this instance.
		/// </summary>
		private void InitializeDefaults()
		{
			symbolStyle.Color = SystemColors.ControlText;
			symbolStyle.Shape = SymbolShapeEnum.Dot;
			symbolStyle.SetNotifier(this);
			lineStyle.Color = SystemColors.ControlText;
			lineStyle.defaultPattern = LinePatternEnum.None;
			lineStyle.Pattern = LinePatternEnum.None;
			lineStyle.SetNotifier(this);
			fillStyle.owner = this;
		}

		public PointStyle()
		{
			symbolStyle = new ChartSymbolStyle();
			lineStyle = new ChartLineStyle();
			label = "";
			notifyEnabled = true;
			fillStyle = new FillStyle();
			InitializeDefaults();
		}

		public PointStyle(int seriesIndex, int pointIndex)
		{
			symbolStyle = new ChartSymbolStyle();
			lineStyle = new ChartLineStyle();
			label = "";
			notifyEnabled = true;
			fillStyle = new FillStyle();
			InitializeDefaults();
			// Fields are written directly, so building a style with indices raises no change
			// notification.
			this.seriesIndex = seriesIndex;
			this.pointIndex = pointIndex;
		}

		/// <summary>
		/// Each add or remove changes the owner's customCount by one, but only when an owner is
		/// set, and then notifies the owner.
		/// </summary>
		public event PointStyleSelectEventHandler Select
		{
			add
			{
				selectHandlers += value;
				if (owner != null)
				{
					owner.customCount++;
				}
				NotifyChanges();
			}
			remove
			{
				selectHandlers -= value;
				if (owner != null)
				{
					owner.customCount--;
				}
				NotifyChanges();
			}
		}

		[TypeConverter(typeof(SeriesIndexConverter))]
		[DefaultValue(0)]
		[LocalizedDescription("Gets or sets the index of data series associated with the point style.")]
		public int SeriesIndex
		{
			get { return seriesIndex; }
			set
			{
				if (seriesIndex != value)
				{
					seriesIndex = value;
					NotifyChanges();
				}
			}
		}

		internal int SeriesCount
		{
			// Needs OwnerCollection and its Chart to be set; it reads the chart's series count
			// directly.
			get { return OwnerCollection.Chart.SeriesList.Count; }
		}

		[TypeConverter(typeof(SeriesIndexConverter))]
		[DefaultValue(0)]
		[LocalizedDescription("Gets or sets the index of data point associated with the point style.")]
		public int PointIndex
		{
			get { return pointIndex; }
			set
			{
				if (pointIndex != value)
				{
					pointIndex = value;
					NotifyChanges();
				}
			}
		}

		internal int SeriesPointCount
		{
			get
			{
				ChartDataSeriesCollection series = OwnerCollection.Chart.SeriesList;
				// Returns 0 when SeriesIndex lies outside the series list, for example SeriesIndex
				// 3 with 3 series. Like SeriesCount, it needs an owner that has a chart.
				if (SeriesIndex >= 0 && SeriesIndex < series.Count)
				{
					return series[SeriesIndex].Length;
				}
				return 0;
			}
		}

		[LocalizedDescription("Gets or sets the symbol style.")]
		[LocalizedCategory("Appearance")]
		public ChartSymbolStyle SymbolStyle
		{
			get { return symbolStyle; }
			set
			{
				if (symbolStyle != value)
				{
					symbolStyle = value;
					if (symbolStyle != null)
					{
						symbolStyle.SetNotifier(this);
					}
					NotifyChanges();
				}
			}
		}

		[LocalizedDescription("Gets or sets the line style.")]
		[LocalizedCategory("Appearance")]
		public ChartLineStyle LineStyle
		{
			get { return lineStyle; }
			set
			{
				if (lineStyle != value)
				{
					lineStyle = value;
					// A newly assigned line style has joinHidden cleared and is attached to this
					// instance, so its edits notify the owner; assigning null notifies without
					// attaching anything.
					if (lineStyle != null)
					{
						lineStyle.joinHidden = false;
						lineStyle.SetNotifier(this);
					}
					NotifyChanges();
				}
			}
		}

		[DefaultValue(0)]
		[LocalizedDescription("Gets or sets the offset for appropriate charts.")]
		[LocalizedCategory("Appearance")]
		public int Offset
		{
			get { return offset; }
			set
			{
				if (offset != value)
				{
					offset = value;
					NotifyChanges();
				}
			}
		}

		[DefaultValue(PointStyleSelectionEnum.Index)]
		[LocalizedDescription("Gets or sets the selection method for the point style.")]
		public PointStyleSelectionEnum Selection
		{
			get { return selection; }
			set
			{
				if (selection != value)
				{
					selection = value;
					NotifyChanges();
				}
			}
		}

		[DefaultValue(false)]
		[LocalizedCategory("Appearance")]
		[LocalizedDescription("Gets or sets whether the point style appears in the legend.")]
		public bool LegendEntry
		{
			get { return legendEntry; }
			set
			{
				if (legendEntry != value)
				{
					legendEntry = value;
					NotifyChanges();
				}
			}
		}

		[DefaultValue("")]
		[LocalizedCategory("Appearance")]
		[LocalizedDescription("Gets or sets the point style label.")]
		public string Label
		{
			get { return label; }
			set
			{
				// String inequality compares contents, so assigning an equal label raises no
				// notification.
				if (label != value)
				{
					label = value;
					NotifyChanges();
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			if (owner != null && notifyEnabled)
			{
				owner.NotifyChanges();
			}
		}

		internal void DrawSymbol(Graphics g, PointF point)
		{
			// Builds a temporary Marker from the symbol style for one draw and releases it
			// straight after. The outline is applied only when OutlineColor is not Color.Empty.
			Marker marker = new Marker((SymbolShape)SymbolStyle.Shape, SymbolStyle.Color, SymbolStyle.Size, (Matrix)null);
			if (!SymbolStyle.OutlineColor.IsEmpty)
			{
				marker.OutlineColor = SymbolStyle.OutlineColor;
				marker.OutlineWidth = SymbolStyle.OutlineWidth;
			}
			marker.Draw(g, point);
			marker.ReleaseResources();
		}

		internal ChartDataSeries SeriesData
		{
			get
			{
				// An out-of-range SeriesIndex yields null instead of indexing the chart.
				if (SeriesIndex >= 0 && SeriesIndex < OwnerCollection.Chart.SeriesList.Count)
				{
					return OwnerCollection.Chart[SeriesIndex];
				}
				return null;
			}
		}

		/// <summary>
		/// Invokes the handlers without touching any notification flag; callers such as TrySelect
		/// and FindPointStyle suspend notification around it.
		/// </summary>
		internal void RaiseSelect(PointStyleSelectEventArgs e)
		{
			if (selectHandlers != null)
			{
				selectHandlers(this, e);
			}
		}

		/// <summary>
		/// Returns false unless a handler sets Selected, because the new event args start with
		/// Selected false.
		/// </summary>
		internal bool TrySelect(int seriesIndex, int pointIndex)
		{
			PointStyleSelectEventArgs e = new PointStyleSelectEventArgs(seriesIndex, pointIndex);
			notifyEnabled = false;
			RaiseSelect(e);
			notifyEnabled = true;
			return e.Selected;
		}
	}
}
