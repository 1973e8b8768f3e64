/*
 * Holds the data side of a chart group: a collection of series plus the hole value, series width,
 * trend lines, functions, point styles and highlight that belong to it. Adding or inserting a
 * series through the collection gives it a parent, a generated label if blank, a default symbol
 * shape and colors, then raises change notification. Colors come either from the chart's palette
 * or from an index-based scheme over known system colors that skips the plot and chart back
 * colors. Change notifications funnel through ChartData.NotifyChanges, which raises DataChanged,
 * resets trend lines, marks the owning chart dirty, drops its layout helper and label cache, and
 * repaints. The bounds methods scan non-excluded series and skip holes. For stackable groups they
 * measure points after splitting them into segments and merging them in one shared SeriesMerger,
 * and function bounds are folded in last. Series data can be snapshotted and restored as
 * SeriesData arrays, or saved to and loaded from an XML file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.ComponentModel;
using sd = System.Drawing;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides access to the C1ChartDataSeriesCollection object, which
	/// is the collection of datasets to be displayed in a chart.
	/// </summary>
	[Editor(typeof(ChartDataSeriesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class ChartDataSeriesCollection : CollectionBase
	{
		/// <summary>
		/// Owning ChartData. It is null only when the collection is built with the parameterless
		/// constructor. In that case NotifyChanges and RefreshGroups do nothing, but the color and
		/// add paths dereference it and need it set.
		/// </summary>
		ChartData mp_ChartData;
		/// <summary>
		/// Backing field for SuppressStyleReset.
		/// </summary>
		bool mp_bClear;
		/// <summary>
		/// Added to the series index before the wrap in GetSeriesColor.
		/// </summary>
		private const int ColorOffset = 16;

		public ChartDataSeriesCollection()
			: base()
		{
			mp_ChartData = null;
		}

		public ChartDataSeriesCollection(ChartData parent)
			: base()
		{
			mp_ChartData = parent;
		}

		internal ChartData ParentData
		{
			get { return mp_ChartData; }
			set { mp_ChartData = value; }
		}

		/// <summary>
		/// Forwards to the owner, so a detached collection raises nothing.
		/// </summary>
		internal void NotifyChanges()
		{
			if (mp_ChartData != null)
				mp_ChartData.NotifyChanges();
		}

		/// <summary>
		/// When true, removing or clearing series leaves each series' data label style attached
		/// instead of detaching it.
		/// </summary>
		internal bool SuppressStyleReset
		{
			get { return mp_bClear; }
			set { mp_bClear = value; }
		}

		#region properties
		/// <summary>
		/// Gets the specified ChartDataSeries from the collection by numeric index
		/// </summary>
		[LocalizedDescription("Gets the specified ChartDataSeries from the collection by numeric index")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ChartDataSeries this[int index]
		{
			get
			{
				// An out-of-range index throws from the underlying ArrayList.
				return (ChartDataSeries)InnerList[index];
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Maps an index to a known system color. The index is shifted by ColorOffset, wrapped to
		/// 1..140 for non-negative input, and offset by 27 before the KnownColor cast. For i = 0:
		/// (0 + 16) % 140 + 1 = 17, giving KnownColor 44. For i = 124: (140 % 140) + 1 = 1, giving
		/// 28.
		/// </summary>
		static internal sd.Color GetSeriesColor(int i)
		{
			i = (i + ColorOffset) % 140 + 1;
			return sd.Color.FromKnownColor((KnownColor)(i + 27));
		}

		/// <summary>
		/// Removes the specified ser from the collection
		/// </summary>
		/// 
		public void Remove(ChartDataSeries s)
		{
			// List.Remove runs CollectionBase's OnRemove and OnRemoveComplete hooks, so the
			// removed series' style is detached unless suppressed and groups are refreshed.
			List.Remove(s);
		}

		/// <summary>
		/// Removes all chartData from the collection
		/// </summary>
		public void RemoveAll()
		{
			// RemoveRange on InnerList bypasses the OnClear and OnRemoveComplete hooks, so style
			// release, the layout reset and notification are done here by hand.
			if (!SuppressStyleReset)
				ReleaseStyles();
			// The null checks walk owner, chart and chart area in order, so a detached collection
			// or a chart without an area just skips the layout reset.
			if (mp_ChartData != null)
				if (mp_ChartData.ParentChart != null)
					if (mp_ChartData.ParentChart.ChartAreaCore != null)
						mp_ChartData.ParentChart.ChartAreaCore.layoutHelper = null;
			InnerList.RemoveRange(0, Count);
			NotifyChanges();
		}

		/// <summary>
		/// Asks the owning chart's group collection to re-notify, for example after a labelled
		/// series is added or a series is removed.
		/// </summary>
		internal void RefreshGroups()
		{
			if (mp_ChartData != null)
				mp_ChartData.ParentChart.ChartGroups.NotifyChanges();
		}

		/// <summary>
		/// With bForce, the current line, fill and outline colors are saved into their alternate
		/// slots and nothing is recolored. Otherwise the assigned flags are cleared, the outline is
		/// emptied and each series is recolored through RefreshDefaultColors with index -1. That
		/// call restores the saved colors in Custom mode or draws fresh palette colors in other
		/// modes.
		/// </summary>
		internal void ApplyColorMode(bool bForce)
		{
			mp_ChartData.GetChartIndex();
			foreach (ChartDataSeries cs in InnerList)
			{
				if (bForce)
				{
					cs.LineStyle.colorValue = cs.LineStyle.lineColor;
					cs.SymbolStyle.fillColorAlt = cs.SymbolStyle.fillColor;
					cs.SymbolStyle.outlineColorAlt = cs.SymbolStyle.outlineColor;
				}
				else
				{
					cs.LineStyle.colorSet = cs.SymbolStyle.colorAssigned = false;
					cs.SymbolStyle.outlineColor = Color.Empty;
					RefreshDefaultColors(cs, -1);
				}
			}
			NotifyChanges();
		}

		/// <summary>
		/// Index -1 marks a recolor of an existing series coming from ApplyColorMode. Any other
		/// value is the index of a series being added and seeds its default colors.
		/// </summary>
		private void RefreshDefaultColors(ChartDataSeries cs, int nSeriesIndex)
		{
			ColorGeneration cgen = ParentData.ParentChart.ColorGeneration;
			if (cgen == ColorGeneration.Custom)
			{
				// Restores the colors saved by a forced ApplyColorMode and marks them assigned, so
				// the loop below keeps them.
				if (nSeriesIndex == -1)
				{
					cs.LineStyle.lineColor = cs.LineStyle.colorValue;
					cs.SymbolStyle.fillColor = cs.SymbolStyle.fillColorAlt;
					cs.SymbolStyle.outlineColor = cs.SymbolStyle.outlineColorAlt;

					cs.SymbolStyle.colorAssigned = cs.LineStyle.colorSet = true;
				}

				// Plot area and whole-chart back colors, which the loop compares colors against.
				Color chartBackColor = ParentData.ParentChart.ChartAreaCore.PlotAreaRef.StyleReference.BackColor;
				Color noPlotBackColor = ParentData.ParentChart.Style.BackColor;

				bool bNeedsNewColor = false;

				// Each pass fills in only unassigned colors: the line uses the index plus 7 and
				// the fill uses the index itself. For index 3, the line takes GetSeriesColor(10)
				// and the fill GetSeriesColor(3). The background comparisons apply only to colors
				// whose flag is still unset, and a match fetches a fresh index from GetChartIndex
				// for another pass.
				while (!bNeedsNewColor)
				{
					if (!cs.LineStyle.colorSet)
					{
						cs.LineStyle.lineColor = GetSeriesColor(nSeriesIndex + 7);
						cs.LineStyle.colorValue = cs.LineStyle.lineColor;
						cs.LineStyle.colorSet = true;
					}

					if (!cs.SymbolStyle.colorAssigned)
					{
						cs.SymbolStyle.fillColor = GetSeriesColor(nSeriesIndex);
						cs.SymbolStyle.fillColorAlt = cs.SymbolStyle.fillColor;
						cs.SymbolStyle.colorAssigned = true;

					}
					bool bLineColorNeededGray = (!cs.LineStyle.colorSet) ?
						(cs.LineStyle.Color.Equals(chartBackColor) || cs.LineStyle.Color.Equals(noPlotBackColor)) : false;
					bool bSymbolColorNeededGray = (!cs.SymbolStyle.colorAssigned) ?
						(cs.SymbolStyle.Color.Equals(chartBackColor) || cs.SymbolStyle.Color.Equals(noPlotBackColor)) : false;

					if (bLineColorNeededGray || bSymbolColorNeededGray)
					{// needs new colors
						nSeriesIndex = mp_ChartData.GetChartIndex();
					}
					else
					{
						bNeedsNewColor = true;
						cs.LineStyle.colorSet = true;
						cs.SymbolStyle.colorAssigned = true;
					}
				}
			}
			else
			{
				// Palette modes: line and fill share the palette's next color.
				ChartSymbolStyle css = cs.SymbolStyle;
				Color clr = cs.LineStyle.lineColor = ChartPalette.PaletteFor(cgen).NextColor();
				css.fillColor = clr;
				// For a new series, the color is also saved into colorValue and fillColorAlt, the
				// slots the Custom branch restores from.
				if (nSeriesIndex != -1)
				{
					css.fillColorAlt = cs.LineStyle.colorValue = cs.LineStyle.lineColor;
				}
				else
				{
					// On a recolor, the outline is regenerated as the fill darkened by
					// ControlPaint.Dark with 0.15, but only when a saved outline exists. Otherwise
					// it stays empty, as ApplyColorMode left it.
					if (cs.SymbolStyle.outlineColorAlt != Color.Empty)
						cs.SymbolStyle.outlineColor = ControlPaint.Dark(cs.SymbolStyle.fillColor, 0.15f);
				}
				css.colorAssigned = cs.LineStyle.colorSet = true;
			}
		}

		/// <summary>
		/// Prepares a series before it joins the list; n comes from GetChartIndex and drives both
		/// shape and colors.
		/// </summary>
		private void SetSeriesValues(ChartDataSeries series)
		{
			int n = mp_ChartData.GetChartIndex();
			// A series that already has a parent keeps it.
			if (series.ParentData == null)
				series.ParentData = mp_ChartData;
			// A blank label gets a unique generated name, while a given label triggers
			// RefreshGroups instead.
			if (series.Label.Length == 0)
				series.LabelText = mp_ChartData.ParentChart.ChartGroups.GenerateUniqueSeriesName();
			else
				RefreshGroups();

			if (!series.SymbolStyle.shapeAssigned)
			{
				// Cycles through 15 shapes: n = 0 gives 1, n = 14 gives 15, and n = 15 wraps back
				// to 1. An explicitly assigned shape is kept.
				series.SymbolStyle.symbolShape = (SymbolShapeEnum)((n % 15) + 1);
				series.SymbolStyle.shapeAssigned = true;
			}
			// Colors are generated only when the line or the symbol color is still unassigned.
			if (!series.LineStyle.colorSet || !series.SymbolStyle.colorAssigned)
				RefreshDefaultColors(series, n);
			series.UpdateDataLabel();
		}

		/// <summary>
		/// Add new ChartData to a ChartDataSeriesCollection
		/// </summary>
		/// <param name="Series">The new Series to be added</param>
		/// <returns>Index of the added Series</returns>
		public int Add(ChartDataSeries Series)
		{
			// Add and Insert go straight to InnerList, which skips CollectionBase's OnInsert and
			// OnInsertComplete hooks, so they prepare the series and notify here themselves. The
			// returned value is the ArrayList position.
			this.SetSeriesValues(Series);
			int ret = InnerList.Add(Series);
			NotifyChanges();
			return ret;
		}

		/// <summary>
		/// Insert new series to a ChartDataSeriesCollection.
		/// </summary>
		/// <param name="index">The position to insert</param>
		/// <param name="Series">The new Series to be inserted</param>
		public void Insert(int index, ChartDataSeries Series)
		{
			// SetSeriesValues runs before the insert, so an out-of-range index throws after the
			// series has already been labelled and colored.
			SetSeriesValues(Series);
			InnerList.Insert(index, Series);
			NotifyChanges();
		}

		/// <summary>
		/// Creates a new ChartDataSeries object, returns a reference to it
		/// and adds it to the chart collection. 
		/// </summary>
		public ChartDataSeries AddNewSeries()
		{
			// The new series goes through Add, so it receives its default label, shape and colors
			// there.
			ChartDataSeries cds = new ChartDataSeries();
			this.Add(cds);
			return cds;
		}

		/// <summary>
		/// Creates a new ChartDataSeries object inserted at the given index, 
		/// returns a reference to it and adds it to the chart collection. 
		/// </summary>
		/// <param name="index">The position to insert</param>
		public ChartDataSeries InsertNewSeries(int index)
		{
			ChartDataSeries cds = new ChartDataSeries();
			this.Insert(index, cds);
			return cds;
		}


		/// <summary>
		/// Reached for inserts made through CollectionBase's IList members. Add and Insert above
		/// bypass it, so a series added through them is not prepared twice.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			SetSeriesValues((ChartDataSeries)value);
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Runs after the item is already out of the list. It detaches the removed series' data
		/// label style unless suppressed, then refreshes groups and notifies.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);

			if (!SuppressStyleReset)
			{
				//Dispose of chart style objects
				C1.Win.C1ChartBase.baseChartStyle cs = (value as ChartDataSeries).DataLabelStore.State.m_ChartStyle;
				if (cs != null)
				{
					cs.Detach();
					cs = null;
				}
			}

			RefreshGroups();
			NotifyChanges();
		}


		/// <summary>
		/// Labels come in list order; an empty collection yields an empty array.
		/// </summary>
		internal string[] GetLabels()
		{
			int nSeriesCount = this.Count;
			string[] aStr = (string[])System.Array.CreateInstance(typeof(string), nSeriesCount);
			for (int i = 0; i < nSeriesCount; i++)
				aStr[i] = this[i].Label;
			return aStr;
		}

		/// <summary>
		/// Returns -1 when the series is absent, as ArrayList.IndexOf does.
		/// </summary>
		public int IndexOf(ChartDataSeries ser)
		{
			return (InnerList.IndexOf(ser));
		}

		/// <summary>
		/// Hidden series are counted; only Exclude drops a series from the count.
		/// </summary>
		internal int VisibleCount
		{
			get
			{
				int _count = 0;
				foreach (ChartDataSeries ser in this)
				{
					if (ser.Display != SeriesDisplayEnum.Exclude)
						_count++;
				}
				return _count;
			}
		}
		#endregion

		/// <summary>
		/// A Clear through CollectionBase releases styles in OnClear while the items are still
		/// present, then refreshes groups and notifies once here.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			RefreshGroups();
			NotifyChanges();
		}

		protected override void OnClear()
		{
			// Styles must be released before the base clear empties the list, because
			// ReleaseStyles walks the current items.
			if (!SuppressStyleReset)
				ReleaseStyles();
			base.OnClear();
		}

		/// <summary>
		/// Detaches the data label style of each current series. The guard makes it a no-op while
		/// SuppressStyleReset is set, whatever the caller checked.
		/// </summary>
		private void ReleaseStyles()
		{
			if (SuppressStyleReset)
				return;
			int nSeriesCount = this.Count;
			for (int i = 0; i < nSeriesCount; i++)
			{
				//Dispose of chart style objects
				C1.Win.C1ChartBase.baseChartStyle cs = this[i].DataLabelStore.State.m_ChartStyle;
				if (cs != null)
				{
					cs.Detach();
					cs = null;
				}
			}
		}

		/// <summary>
		/// Notification for IList inserts, whose series OnInsert already prepared.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			NotifyChanges();
		}
	}

	/// <summary>
	/// Carries no data; NotifyChanges creates a new instance for each notification.
	/// </summary>
	public class ChartDataEventArgs : EventArgs { public ChartDataEventArgs() { } }


	/// <summary>
	/// Summary description for ChartData.
	/// </summary>
	///
	[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
	public class ChartData
	{
		/// <summary>
		/// Owning group. ParentChart, the sample data and the stackable checks read through it, so
		/// it must be set; the private constructor leaves it null until SetGroup runs.
		/// </summary>
		private ChartGroup mp_ChartGroup;
		/// <summary>
		/// Backing field of Layout.
		/// </summary>
		internal Chart2DLayoutEnum layout;
		/// <summary>
		/// Set once sample data has been generated, so LoadSampleData does not repeat it.
		/// </summary>
		internal bool sampleDataLoaded;

		/// <summary>
		///  A ChartDataSeriesCollection object which contains all the series for a ChartGroup object.
		/// </summary>
		private ChartDataSeriesCollection mp_ChartDataSeriesCollection;

		/// <summary>
		/// Last mapper scales, offsets and axis swap seen by UpdateCachedBounds; they start at zero
		/// and false.
		/// </summary>
		private double lastScaleX;
		private double lastOffsetX;
		private double lastScaleY;
		private double lastOffsetY;
		private bool lastSwapAxes;

		/// <summary>
		/// Gets the DataHighlight object which controls data highlighting.
		/// </summary>
		[LocalizedDescription("Gets the DataHighlight object which controls data highlighting.")]
		public DataHighlight HighLight
		{
			get
			{
				return highlight;
			}

		}
		/// <summary>
		/// Returns true and records the new values when any of the mapper's scales, offsets or swap
		/// flag differs from the recorded ones. The first call with a nonzero scale therefore
		/// returns true, and a repeat call with the same mapper values returns false.
		/// </summary>
		internal bool UpdateCachedBounds(ChartPointMapper bv)
		{
			if (lastScaleX != bv.ScaleX ||
			lastOffsetX != bv.OffsetX ||
			lastScaleY != bv.ScaleY ||
			lastOffsetY != bv.OffsetY ||
			lastSwapAxes != bv.SwapAxes)
			{
				lastScaleX = bv.ScaleX;
				lastOffsetX = bv.OffsetX;
				lastScaleY = bv.ScaleY;
				lastOffsetY = bv.OffsetY;
				lastSwapAxes = bv.SwapAxes;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gets the TrendLinesCollection object for the current ChartGroup
		/// </summary>
		[LocalizedDescription("Gets the TrendLinesCollection object for the current ChartGroup")]
		public TrendLinesCollection TrendsList { get { return trendLines; } }

		/// <summary>
		/// Gets the FunctionsCollection object for the current ChartGroup
		/// </summary>
		[LocalizedDescription("Gets the FunctionsCollection object for the current ChartGroup")]
		public FunctionsCollection FunctionsList { get { return functions; } }

		/// <summary>
		/// Gets the PointStylesCollection object for the current ChartGroup
		/// </summary>
		[LocalizedDescription("Gets the PointStylesCollection object for the current ChartGroup")]
		public PointStylesCollection PointStylesList { get { return pointStyles; } }

		/// <summary>
		/// Each setter replaces the collection and points it back at this data object, the same
		/// link the constructors make.
		/// </summary>
		internal void SetTrendLines(TrendLinesCollection tc)
		{
			trendLines = tc;
			trendLines.ChartOwner = this;
		}

		internal void SetFunctions(FunctionsCollection fc)
		{
			functions = fc;
			functions.Owner = this;
		}

		internal void SetPointStyles(PointStylesCollection psc)
		{
			pointStyles = psc;
			pointStyles.Chart = this;
		}

		/// <summary>
		/// A null highlight is ignored, and the previous highlight is disabled before it is
		/// replaced.
		/// </summary>
		internal void SetHighlight(DataHighlight dh)
		{
			if (dh == null)
				return;
			if (highlight != null)
			{
				highlight.Activation = HighlightActivationEnum.Disabled;
			}
			highlight = dh;
			highlight.Data = this;
			// Toggling Activation off and back to its value runs the setter again now that Data
			// points at this object.
			if (highlight.Activation != HighlightActivationEnum.Disabled)
			{
				HighlightActivationEnum a = highlight.Activation;
				highlight.Activation = HighlightActivationEnum.Disabled;
				highlight.Activation = a;
			}
		}

		/// <summary>
		/// Stored as double but initialized from float.MaxValue, so IsHole(float) matches
		/// float.MaxValue exactly after widening.
		/// </summary>
		internal double holeValue = float.MaxValue;
		/// <summary>
		/// Percentage, clamped to 10..100 by SeriesWidth.
		/// </summary>
		internal int seriesWidth = 100;
		internal TrendLinesCollection trendLines = new TrendLinesCollection();
		internal FunctionsCollection functions = new FunctionsCollection();
		internal PointStylesCollection pointStyles = new PointStylesCollection();
		internal DataHighlight highlight = new DataHighlight();

		/// <summary>
		/// Leaves the group null; SetGroup supplies it.
		/// </summary>
		private ChartData()
		{
			mp_ChartDataSeriesCollection = new ChartDataSeriesCollection(this);

			trendLines.ChartOwner = this;
			functions.Owner = this;
			pointStyles.Chart = this;
			highlight.Data = this;
		}
		/// <summary>
		/// Wires each owned collection and the highlight back to this object.
		/// </summary>
		public ChartData(ChartGroup group)
		{
			mp_ChartDataSeriesCollection = new ChartDataSeriesCollection(this);
			mp_ChartGroup = group;

			trendLines.ChartOwner = this;
			functions.Owner = this;
			pointStyles.Chart = this;
			highlight.Data = this;
		}

		/// <summary>
		/// Reaches the chart through the group, so mp_ChartGroup must be set.
		/// </summary>
		internal C1Chart ParentChart
		{
			get
			{
				return mp_ChartGroup.Chart;
			}
		}

		// return the API parent
		internal ChartGroup Group
		{
			get { return mp_ChartGroup; }
		}

		internal bool SampleDataLoaded
		{
			get { return sampleDataLoaded; }
			set { sampleDataLoaded = value; }
		}
		/// <summary>
		/// Generates demo data only when the list is empty and none was loaded before, and sets the
		/// flag first. Returns true when data was added.
		/// </summary>
		internal bool LoadSampleData()
		{
			if (mp_ChartDataSeriesCollection.Count == 0 && !sampleDataLoaded)
			{
				sampleDataLoaded = true;

				// Gantt: seven one-point series. Series i has X = i + 1, Y = s32[i] and Y1 =
				// sa2[i], so the first is X 1, Y 1, Y1 23.
				if (mp_ChartGroup.ChartType == Chart2DTypeEnum.Gantt)
				{
					float[] s32 = { 1, 3, 7, 9, 9, 13, 15 };
					float[] sa2 = { 23, 6, 11, 13, 19, 19, 21 };

					for (int i = 0; i < s32.Length; i++)
					{
						ChartDataSeries cds;
						cds = mp_ChartDataSeriesCollection.AddNewSeries();
						cds.X.CopyDataIn(new float[] { i + 1 });
						cds.Y.CopyDataIn(new float[] { s32[i] });
						cds.Y1.CopyDataIn(new float[] { sa2[i] });
					}
				}
				else
				{
					float[] sfX = { 1, 2, 3, 4, 5 };
					float[] sfY1 = { 20, 22, 19, 24, 25 };
					float[] sfHOC_1 = { 8, 12, 10, 12, 15 };
					float[] sfHOC_2 = { 10, 16, 17, 15, 23 };
					float[] sfHOC_3 = { 16, 19, 15, 22, 18 };
					ChartDataSeries cds;
					cds = mp_ChartDataSeriesCollection.AddNewSeries();
					cds.X.CopyDataIn(sfX);
					cds.Y.CopyDataIn(sfY1);

					// The first series already has X 1..5 and Y from sfY1. Bubble and HiLo add Y1
					// plus a second series, while HiLoOpenClose and Candle fill Y1..Y3 of the
					// single series. Other types add three more plain series, four in total.
					switch (mp_ChartGroup.ChartType)
					{
						case Chart2DTypeEnum.Bubble:
						case Chart2DTypeEnum.HiLo:
							cds.Y1.CopyDataIn(sfHOC_1);
							cds = mp_ChartDataSeriesCollection.AddNewSeries();
							cds.X.CopyDataIn(sfX);
							cds.Y.CopyDataIn(sfHOC_2);
							cds.Y1.CopyDataIn(sfHOC_3);
							break;
						case Chart2DTypeEnum.HiLoOpenClose:
						case Chart2DTypeEnum.Candle:
							cds.Y1.CopyDataIn(sfHOC_1);
							cds.Y2.CopyDataIn(sfHOC_2);
							cds.Y3.CopyDataIn(sfHOC_3);
							break;
						default:
							cds = mp_ChartDataSeriesCollection.AddNewSeries();
							cds.X.CopyDataIn(sfX);
							cds.Y.CopyDataIn(sfHOC_1);
							cds = mp_ChartDataSeriesCollection.AddNewSeries();
							cds.X.CopyDataIn(sfX);
							cds.Y.CopyDataIn(sfHOC_2);
							cds = mp_ChartDataSeriesCollection.AddNewSeries();
							cds.X.CopyDataIn(sfX);
							cds.Y.CopyDataIn(sfHOC_3);
							break;

					}
				}
				// A final notification after all arrays are filled, since each AddNewSeries
				// notified before its data was copied in.
				NotifyChanges();
				return true;

			}
			return false;
		}

		/// <summary>
		/// Returns this so the call can be chained.
		/// </summary>
		internal ChartData SetGroup(ChartGroup group)
		{
			mp_ChartGroup = group;
			return this;
		}

		public event ChartDataEventHandler DataChanged;
		/// <summary>
		/// Subscribers run first. Then trend lines are reset, the owning chart is marked dirty, its
		/// layout helper and label cache are dropped, and a repaint is requested.
		/// </summary>
		protected virtual void OnDataChanged(ChartDataEventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(this, e);
			}

			this.trendLines.ResetTrendLines();
			C1Chart ch = ParentChart;
			if (ch != null)
			{
				ch.Dirty = true;
				if (ch.ChartAreaCore != null)
				{
					ch.ChartAreaCore.layoutHelper = null;
				}
				if (ch.ChartLabels != null)
					ch.ChartLabels.InvalidateCache();
				ch.Invalidate();
			}
		}
		/// <summary>
		/// The single entry point both classes here use to raise DataChanged.
		/// </summary>
		internal virtual void NotifyChanges()
		{
			ChartDataEventArgs e = new ChartDataEventArgs();
			OnDataChanged(e);
		}

		/// <summary>
		/// Converts a hole enabled double to a single precision value.
		/// </summary>
		/// <param name="d"> The value to be converted</param>
		/// <returns>Returns the single precision value for the given double value</returns>
		private float ConvertDoubleToStorage(double d)
		{
			float rval = C1ChartDataConverter.DoubleToFloat(d, true, false);
			return rval;
		}

		private double ConvertStorageToDouble(float f)
		{
			return C1ChartDataConverter.FloatToDouble(f, true, false);
		}

		/// <summary>
		/// Snapshot of each series' data arrays made by Clone, in list order and boxed as object;
		/// SetSeriesData takes it back.
		/// </summary>
		internal object GetSeriesData()
		{
			SeriesData[] ch_d = new SeriesData[mp_ChartDataSeriesCollection.Count];
			for (int i = 0; i < mp_ChartDataSeriesCollection.Count; i++)
			{
				ch_d[i] = mp_ChartDataSeriesCollection[i].DataArrays.Clone();
			}
			return ch_d;
		}

		/// <summary>
		/// Anything other than a SeriesData array is ignored. Entries are copied by position into
		/// existing series, and new series are appended when the snapshot is longer. Existing
		/// series beyond its length are left untouched.
		/// </summary>
		internal void SetSeriesData(object o)
		{
			SeriesData[] ch_d = o as SeriesData[];
			if (ch_d != null)
			{
				for (int i = 0; i < ch_d.Length; i++)
				{
					ChartDataSeries cds;
					if (i < mp_ChartDataSeriesCollection.Count)
					{
						cds = mp_ChartDataSeriesCollection[i];
					}
					else
						cds = mp_ChartDataSeriesCollection.AddNewSeries();
					cds.DataArrays.CopyFrom(ch_d[i]);
				}
			}
		}

		/// <summary>
		/// Returns the chart layout, the way arrays of data are to be interpreted
		/// </summary>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		LocalizedDescription("Gets or sets the type of data layout.  (Currently not implemented)"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.Repaint)]
		public Chart2DLayoutEnum Layout
		{
			get { return layout; }
			set
			{
				// Any assignment notifies, even of the same value.
				layout = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Returns the chart's IncrementUpdateDepth result, or 0 with no chart. SetSeriesValues and
		/// the Custom color loop use it as a series index.
		/// </summary>
		internal int GetChartIndex()
		{
			if (ParentChart != null)
			{
				return ParentChart.IncrementUpdateDepth();
			}
			return 0;
		}
		/// <summary>
		/// Largest DataArrays.Count across all series, excluded ones included; 0 for an empty list.
		/// </summary>
		internal int GetMaxPointCount()
		{
			int n = 0;
			foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
			{
				if (n < cds.DataArrays.Count)
				{
					n = cds.DataArrays.Count;
				}
			}
			return n;
		}
		/// <summary>
		/// NaN and both infinities are always holes, as is the configured hole value; the float is
		/// widened to double for that comparison.
		/// </summary>
		public bool IsHole(float x)
		{
			if (float.IsNaN(x) || float.IsInfinity(x) || holeValue == x)
				return true;
			return false;
		}
		public bool IsHole(double x)
		{
			if (double.IsNaN(x) || double.IsInfinity(x) || x == holeValue)
				return true;
			return false;
		}
		/// <summary>
		/// Converts the value to double first, then applies the double rule.
		/// </summary>
		public bool IsHole(object o)
		{
			C1ChartDataConverter cdc = new C1ChartDataConverter(o);
			return IsHole(cdc.DoubleVal);
		}
		/// <summary>
		/// Goes through Hole, so the setter's cache reset and notification still apply.
		/// </summary>
		public void SetHole(object o)
		{
			C1ChartDataConverter cdc = new C1ChartDataConverter(o);
			Hole = cdc.DoubleVal;
		}

		/// <summary>
		/// Gets or sets the data hole value
		/// </summary>
		[LocalizedDescription("Gets or sets the data hole value"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(float.MaxValue)]
		public double Hole
		{
			get { return holeValue; }
			set
			{
				// Setting the current value does nothing, so no cache reset or notification
				// happens.
				if (holeValue != value)
				{
					holeValue = value;

					foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
						cds.ResetRangeCache();
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets the ChartDataSeriesCollection object for the current ChartGroup
		///</summary>
		[LocalizedDescription("Gets the ChartDataSeriesCollection object for the current ChartGroup"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		SerializedType(typeof(ChartDataSeries))]
		public ChartDataSeriesCollection SeriesList
		{
			get { return mp_ChartDataSeriesCollection; }
		}

		/// <summary>
		/// Writes bounds across all series into the ref parameters, overwriting rather than
		/// extending the incoming values. For stackable groups, each series is measured after
		/// merging into one shared SeriesMerger. Otherwise the cached per-series bounds are
		/// combined. Function bounds are applied last.
		/// </summary>
		internal void GetDataBounds(ref double xmax, ref double xmin, ref double ymax, ref double ymin)
		{
			double tmpXmax = double.MinValue;
			double tmpXmin = double.MaxValue;
			double tmpYmax = double.MinValue;
			double tmpYmin = double.MaxValue;
			//Get min and max values over all series
			if (mp_ChartGroup.IsStackable)
			{
				// Stackable start: inverted extremes, so the first series' bounds win outright.
				ymax = double.MinValue;
				xmax = ymax;
				ymin = double.MaxValue;
				xmin = ymin;
				SeriesMerger sct = new SeriesMerger();
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					if (GetFittedBounds(ref sct, cds,
						ref tmpXmax, ref tmpXmin, ref tmpYmax, ref tmpYmin))
					{
						if (tmpXmax > xmax)
							xmax = tmpXmax;
						if (tmpXmin < xmin)
							xmin = tmpXmin;
						if (tmpYmax > ymax)
							ymax = tmpYmax;
						if (tmpYmin < ymin)
							ymin = tmpYmin;
					}
				}
			}
			else	// YX
			{
				// X starts as NaN, which counts as a hole, so the first non-hole value is taken
				// outright; Y starts at the extremes. Hole-valued bounds from a series are
				// skipped, and with no series X stays NaN.
				xmax = double.NaN;
				xmin = double.NaN;
				ymax = double.MinValue;
				ymin = double.MaxValue;
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					if (GetSeriesBounds(cds,
						ref tmpXmax, ref tmpXmin, ref tmpYmax, ref tmpYmin))
					{
						if (!IsHole(tmpXmax)) { if (IsHole(xmax) || tmpXmax > xmax) xmax = tmpXmax; }
						if (!IsHole(tmpXmin)) { if (IsHole(xmin) || tmpXmin < xmin) xmin = tmpXmin; }
						if (!IsHole(tmpYmax)) { if (IsHole(ymax) || tmpYmax > ymax) ymax = tmpYmax; }
						if (!IsHole(tmpYmin)) { if (IsHole(ymin) || tmpYmin < ymin) ymin = tmpYmin; }
					}
				}
			}

			FunctionsList.ComputeYBounds(ref xmin, ref ymin, ref xmax, ref ymax);
		}

		/// <summary>
		/// Like GetDataBounds but scans points directly. With positiveX or positiveY set, only
		/// values greater than 0 count on that axis.
		/// </summary>
		internal void GetFitBounds(ref double maxX, ref double minX, ref double maxY, ref double minY, bool positiveX, bool positiveY)
		{
			minX = double.MaxValue;
			maxX = double.MinValue;
			minY = double.MaxValue;
			maxY = double.MinValue;

			if (mp_ChartGroup.IsStackable)
			{
				SeriesMerger sct = new SeriesMerger();

				foreach (ChartDataSeries cds in this.mp_ChartDataSeriesCollection)
				{
					FitTypeEnum fte = cds.FitType;
					if (cds.Display == SeriesDisplayEnum.Exclude)
						continue;
					if (cds.Length == 0)
						continue;
					if (fte == FitTypeEnum.Beziers)
						continue;

					// Holes split the points into segments and only the first segment is merged;
					// ZeroValues is set before building.
					SegmentList cuclTrans = new SegmentList(holeValue, cds.PointData.GetPoints());
					cuclTrans.ZeroValues = true;
					cuclTrans.BuildSegments();

					DataPoint[] a = cuclTrans[0];
					if (a.Length == 0)
						continue;
					sct.Merge(a,
						fte == FitTypeEnum.Spline);
					a = sct.Points;
					for (int j = 0; j < a.Length; j++)
					{
						DataPoint p = a[j];
						// With positiveX set, a point at X = 0 or below is skipped on X but still
						// counts on Y.
						if (!positiveX ||
							(positiveX && p.X > 0))
						{
							if (p.X < minX)
								minX = p.X;
							if (p.X > maxX)
								maxX = p.X;
						}
						if (!positiveY ||
							(positiveY && p.Y > 0))
						{
							if (p.Y < minY)
								minY = p.Y;
							if (p.Y > maxY)
								maxY = p.Y;
						}
					}

				}
			}
			else //YX
			{
				//Get min and max values over all series
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					if (cds.Display == SeriesDisplayEnum.Exclude)
						continue;
					if (cds.Length == 0)
						continue;
					DataPoint[] pts = cds.PointData.GetPoints();

					double[] y1d = null;
					double[] y2d = null;
					double[] y3d = null;
					// HiLo adds Y1 to the Y range. Candle and HiLoOpenClose add Y1, Y2 and Y3.
					// Each extra array must hold at least as many values as the point list.
					if (this.Group.ChartType == Chart2DTypeEnum.HiLo ||
						this.Group.ChartType == Chart2DTypeEnum.Candle ||
						this.Group.ChartType == Chart2DTypeEnum.HiLoOpenClose)
						y1d = (double[])cds.Y1.CopyDataOut(typeof(double[]));
					if (this.Group.ChartType == Chart2DTypeEnum.Candle ||
						this.Group.ChartType == Chart2DTypeEnum.HiLoOpenClose)
					{
						y2d = (double[])cds.Y2.CopyDataOut(typeof(double[]));
						y3d = (double[])cds.Y3.CopyDataOut(typeof(double[]));
					}
					for (int j = 0; j < pts.Length; j++)
					{
						// The non-stackable branch skips holes point by point.
						if (!IsHole(pts[j].X))
						{
							if (!positiveX ||
								(positiveX && pts[j].X > 0))
							{
								if (pts[j].X < minX)
									minX = pts[j].X;
								if (pts[j].X > maxX)
									maxX = pts[j].X;
							}
						}
						if (!IsHole(pts[j].Y))
						{
							if (!positiveY ||
								(positiveY && pts[j].Y > 0))
							{
								if (pts[j].Y < minY)
									minY = pts[j].Y;
								if (pts[j].Y > maxY)
									maxY = pts[j].Y;
							}
						}
						if (y1d != null && !IsHole(y1d[j]))
						{
							if (!positiveY ||
								(positiveY && y1d[j] > 0))
							{
								if (y1d[j] < minY)
									minY = y1d[j];
								if (y1d[j] > maxY)
									maxY = y1d[j];
							}
						}
						if (y2d != null && !IsHole(y2d[j]))
						{
							if (!positiveY
								|| (positiveY && y2d[j] > 0))
							{
								if (y2d[j] < minY)
									minY = y2d[j];
								if (y2d[j] > maxY)
									maxY = y2d[j];
							}
						}
						if (y3d != null && !IsHole(y3d[j]))
						{
							if (!positiveY
								|| (positiveY && y3d[j] > 0))
							{
								if (y3d[j] < minY)
									minY = y3d[j];
								if (y3d[j] > maxY)
									maxY = y3d[j];
							}
						}
					}
				}

			}
			FunctionsList.ComputeXBounds(ref minX, ref minY, ref maxX, ref maxY);

			// A sentinel that survived means nothing qualified on that axis, so it becomes 0. With
			// positiveY set and all Y values at 0 or below, minY = maxY = 0.
			if (minX == double.MaxValue)
				minX = 0.0;
			if (maxX == double.MinValue)
				maxX = 0.0;
			if (minY == double.MaxValue)
				minY = 0.0;
			if (maxY == double.MinValue)
				maxY = 0.0;
		}

		/// <summary>
		/// Gets minimum and maximum values for X and Y for the specified series.
		/// </summary>
		/// <param name="cds">The chart series to be scanned</param>
		/// <param name="xmax">Returned maximum X value</param>
		/// <param name="xmin">Returned minimum X value</param>
		/// <param name="ymax">Returned maximum Y value</param>
		/// <param name="ymin">Returned minimum Y value</param>
		///<returns>bool, indicates if a nonexcluded series</returns>
		internal bool GetSeriesBounds(ChartDataSeries cds,
			ref double xmax, ref double xmin, ref double ymax, ref double ymin)
		{

			// Outputs are NaN and false is returned when the series is excluded; Hide still counts
			// as included.
			xmax = double.NaN;
			xmin = double.NaN;
			ymax = double.NaN;
			ymin = double.NaN;
			if (cds.Display == SeriesDisplayEnum.Exclude)
				return false;

			xmax = cds.MaxXCached;
			xmin = cds.MinXCached;
			ymax = cds.MaxYCached;
			ymin = cds.MinYCached;

			return true;
		}


		/// <summary>
		/// Gets minimum and maximum values for X and Y for the specified series, after parameteric transform
		/// </summary>
		/// <param name="sct">The merger used to transform the series points</param>
		/// <param name="cds">The chart series to be scanned</param>
		/// <param name="xmax">Returned maximum X value</param>
		/// <param name="xmin">Returned minimum X value</param>
		/// <param name="ymax">Returned maximum Y value</param>
		/// <param name="ymin">Returned minimum Y value</param>
		///<returns>bool, indicates if a nonexcluded series</returns>
		internal bool GetFittedBounds(ref SeriesMerger sct, ChartDataSeries cds,
			ref double xmax, ref double xmin, ref double ymax, ref double ymin)
		{
			// These sentinels are left in the outputs whenever false is returned.
			xmax = double.MinValue;
			xmin = double.MaxValue;
			ymax = double.MinValue;
			ymin = double.MaxValue;

			// Returns false for excluded, empty or Bezier-fitted series, or when the first
			// hole-free segment is empty.
			if (cds.Display == SeriesDisplayEnum.Exclude)
				return false;
			if (cds.Length == 0)
				return false;
			FitTypeEnum fte = cds.FitType;
			if (fte == FitTypeEnum.Beziers)
				return false;

			// The hole value splits the points into segments, and only segment 0 is used.
			SegmentList cuclTrans = new SegmentList(holeValue, cds.PointData.GetPoints());
			cuclTrans.ZeroValues = true;
			cuclTrans.BuildSegments();

			DataPoint[] splDpts = cuclTrans[0];
			if (splDpts.Length == 0)
				return false;
			// Merges into the caller's merger, which callers share across the series of one pass.
			// The bounds come from its Points after the merge, not from splDpts alone.
			sct.Merge(splDpts,
				fte == FitTypeEnum.Spline);
			DataPoint[] b = sct.Points;
			int MaxData = b.Length;
			if (MaxData == 0)
				return false;

			for (int k = 0; k < MaxData; k++)
			{
				DataPoint spd = b[k];
				if (spd.X > xmax)
				{
					xmax = spd.X;
				}
				if (spd.X < xmin)
				{
					xmin = spd.X;
				}
				if (spd.Y > ymax)
				{
					ymax = spd.Y;
				}
				if (spd.Y < ymin)
				{
					ymin = spd.Y;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets maximum X value for non-excluded series
		/// </summary>
		internal double GetMaxXValue(bool bNotHidden)
		{
			// NaN means no candidate yet, and NaN is returned when no series contributes.
			// bNotHidden also skips Hide series.
			double maxX = double.NaN;
			// Get max X over all series
			foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
			{
				if (cds.Display == SeriesDisplayEnum.Exclude)
					continue;
				if (bNotHidden && cds.Display == SeriesDisplayEnum.Hide)
					continue;
				double x = cds.MaxXCached;
				if (!IsHole(x))
				{
					if (IsHole(maxX))
						maxX = x;
					else if (x > maxX)
						maxX = x;
				}
			}
			return maxX;
		}

		/// <summary>
		/// Gets maximum X value for non-excluded series
		/// </summary>
		[LocalizedDescription("Gets the maximum X value of all series"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MaxX
		{
			// Hidden series are included.
			get { return this.GetMaxXValue(false); }
		}

		/// <summary>
		/// Mirror of GetMaxXValue, keeping the smallest non-hole MinXCached.
		/// </summary>
		internal double GetMinXValue(bool bNotHidden)
		{
			double minX = double.NaN;
			// Get min X over all series
			foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
			{
				if (cds.Display == SeriesDisplayEnum.Exclude)
					continue;
				if (bNotHidden && cds.Display == SeriesDisplayEnum.Hide)
					continue;
				double x = cds.MinXCached;
				if (!IsHole(x))
				{
					if (IsHole(minX))
						minX = x;
					else if (x < minX)
						minX = x;
				}
			}
			return minX;
		}

		/// <summary>
		/// Gets minimum X value for non-excluded series
		/// </summary>
		[LocalizedDescription("Gets the minimum X value of all series"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MinX
		{
			get { return this.GetMinXValue(false); }
		}

		/// <summary>
		/// The stackable branch measures fitted bounds, does not check bNotHidden and returns
		/// double.MinValue when no series yields bounds. The other branch returns NaN in that case.
		/// </summary>
		internal double GetMaxYValue(bool bNotHidden)
		{
			double maxY = double.NaN;
			if (mp_ChartGroup.IsStackable)
			{
				maxY = double.MinValue;
				SeriesMerger sct = new SeriesMerger();
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					double xmax = 0;
					double xmin = 0;
					double ymax = 0;
					double ymin = 0;
					if (GetFittedBounds(ref sct, cds,
						ref xmax, ref xmin, ref ymax, ref ymin))
						if (ymax > maxY)
							maxY = ymax;
				}
			}
			else	// YX
			{
				// Get max Y over all series
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					if (cds.Display == SeriesDisplayEnum.Exclude)
						continue;
					if (bNotHidden && cds.Display == SeriesDisplayEnum.Hide)
						continue;
					double y = cds.MaxYCached;
					if (!IsHole(y))
					{
						if (IsHole(maxY))
							maxY = y;
						else if (y > maxY)
							maxY = y;
					}
				}
			}

			return maxY;
		}

		/// <summary>
		/// Gets maximum Y value for non-excluded series
		/// </summary>
		[LocalizedDescription("Gets the maximum Y value of all series"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MaxY
		{
			get { return this.GetMaxYValue(false); }
		}

		/// <summary>
		/// Mirror of GetMaxYValue; the stackable branch returns double.MaxValue when no series
		/// yields bounds.
		/// </summary>
		internal double GetMinYValue(bool bNotHidden)
		{
			double minY = double.NaN;
			if (mp_ChartGroup.IsStackable)
			{
				minY = double.MaxValue;
				SeriesMerger sct = new SeriesMerger();
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					double xmax = 0;
					double xmin = 0;
					double ymax = 0;
					double ymin = 0;
					if (GetFittedBounds(ref sct, cds,
						ref xmax, ref xmin, ref ymax, ref ymin))
						if (ymin < minY)
							minY = ymin;
				}
			}
			else	// YX
			{
				// Get min Y over all series
				foreach (ChartDataSeries cds in mp_ChartDataSeriesCollection)
				{
					if (cds.Display == SeriesDisplayEnum.Exclude)
						continue;
					if (bNotHidden && cds.Display == SeriesDisplayEnum.Hide)
						continue;
					double y = cds.MinYCached;
					if (!IsHole(y))
					{
						if (IsHole(minY))
							minY = y;
						else if (y < minY)
							minY = y;
					}
				}
			}
			return minY;
		}

		/// <summary>
		/// Gets minimum Y value for non-excluded series
		/// </summary>
		[LocalizedDescription("Gets the minimum Y value of all series"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MinY
		{
			get { return this.GetMinYValue(false); }
		}



		[LocalizedDescription("Get or sets the percentage of the full width to be drawn of each series of 3D effect charts."),
		DefaultValue(100), RefreshProperties(RefreshProperties.Repaint)]
		public int SeriesWidth
		{
			get
			{
				return seriesWidth;
			}
			set
			{
				// The equality check runs before clamping, so assigning 5 while already at 10
				// still notifies. Out-of-range values are clamped: 5 becomes 10 and 150 becomes
				// 100.
				if (value != seriesWidth)
				{
					if (value < 10)
						value = 10;
					else if (value > 100)
						value = 100;
					seriesWidth = value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets the specified ChartDataSeries by numeric index
		/// </summary>
		[LocalizedDescription("Gets the specified ChartDataSeries by numeric index"),
		RefreshProperties(RefreshProperties.Repaint)]
		public ChartDataSeries this[int index]
		{
			// Shortcut to the SeriesList indexer.
			get { return mp_ChartDataSeriesCollection[index]; }
		}

		/// <summary>
		/// Saves the current chart dataset to the specified file
		/// </summary>
		/// <param name="Filename">The name of the file to which to save the current dataset</param>
		public void SaveDataToFile(string Filename)
		{
			// Snapshot of this data for serialization, written indented by two spaces.
			ChartSettings2 cd_iRoot = new ChartSettings2(this);
			FileStream fs = File.Create(Filename);
			XmlTextWriter wr;
			new C1.Win.C1ChartBase.ChartSerializer() { Formatting = Formatting.Indented, Indentation = 2 }.SerializeWithWriter(
				 fs, cd_iRoot, null, out wr);
			// The writer returned through wr is closed once serialization ends.
			wr.Close();
		}

		/// <summary>
		/// Loads a dataset from the specified file to the current chart dataset
		/// </summary>
		/// <param name="Filename">The name of the file which contains the dataset to be loaded</param>
		public void LoadDataFromFile(string Filename)
		{
			// FileMode.Open requires an existing file and throws otherwise.
			FileStream fs_out = File.Open(Filename, FileMode.Open);
			C1.Win.C1ChartBase.ChartSerializer serializer = new C1.Win.C1ChartBase.ChartSerializer();
			ChartSettings2 cd_i = (ChartSettings2)serializer.Deserialize(
					 fs_out, typeof(ChartSettings2));
			fs_out.Close();
			// Clear goes through OnClear, so series styles are released unless suppressed before
			// SaveTo writes the loaded settings into this object.
			SeriesList.Clear();
			cd_i.SaveTo(this);
		}

		/// <summary>
		/// Mean of Y over Show and ExcludeHoles series, counting only points whose X and Y are both
		/// non-holes through IsHole(object). Y values {2, hole, 4} with valid X give (2 + 4) / 2 =
		/// 3, and no qualifying points returns 0.
		/// </summary>
		internal double GetAverageValue()
		{
			double accum = 0;
			int count = 0;
			foreach (ChartDataSeries s in this.mp_ChartDataSeriesCollection)
			{
				if (s.Display == SeriesDisplayEnum.Show || s.Display == SeriesDisplayEnum.ExcludeHoles)
				{
					ChartDataArray xd = s.X;
					ChartDataArray yd = s.Y;
					// Y is indexed by X's length, so Y must hold at least as many values.
					for (int i = 0; i < xd.Length; i++)
					{
						if (!IsHole(xd[i]) && !IsHole(yd[i]))
						{
							double d = C1ChartDataConverter.ObjectToDouble(yd[i], false, false);
							accum += d;
							count++;
						}
					}
				}
			}
			if (count != 0)
				accum /= count;
			return accum;
		}
	}
}
