/*
 * Holds the chart's PointStyle objects and resolves which style, if any, applies to a given data
 * point. Inserting a style makes this collection its owner, so style edits flow through
 * NotifyChanges to the ChartData unless notification is suspended. customCount tracks Select
 * subscriptions: Add and Insert count a style that already has handlers, PointStyle.Select adjusts
 * it on each subscription, OnRemove decrements it and Clear resets it. FindPointStyle gives an
 * active highlight precedence, then scans the styles in list order and returns the first whose
 * rule matches, caching the data-wide Y extremes for that scan.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
	[Editor(typeof(PointStylesCollectionEditor), typeof(UITypeEditor))]
	public class PointStylesCollection : CollectionBase
	{
		private ChartData chartData;
		internal int customCount;
		private bool notifyEnabled = true;
		/// <summary>
		/// These sentinels mean "not yet computed". ResetValueCache restores them, and DataMaxY and
		/// DataMinY fill them on first read.
		/// </summary>
		private double maxYCache = double.MinValue;
		private double minYCache = double.MaxValue;

		public PointStylesCollection()
		{
		}

		internal ChartData Chart
		{
			get { return chartData; }
			set { chartData = value; }
		}

		[LocalizedDescription("Gets the specified PointStyle from the collection by numeric index.")]
		public PointStyle this[int i]
		{
			get { return (PointStyle)List[i]; }
		}

		public int Add(PointStyle ps)
		{
			// Counts the style if it already has Select handlers; OnInsert then sets the owner and
			// notifies the chart.
			if (ps.HasSelectHandlers)
			{
				customCount++;
			}
			return List.Add(ps);
		}

		public PointStyle AddNewPointStyle()
		{
			// A freshly built style has no handlers, so customCount is left unchanged.
			PointStyle ps = new PointStyle();
			List.Add(ps);
			return ps;
		}

		public void Insert(int index, PointStyle ps)
		{
			if (ps.HasSelectHandlers)
			{
				customCount++;
			}
			List.Insert(index, ps);
		}

		public void Remove(PointStyle ps)
		{
			List.Remove(ps);
		}

		public bool Contains(PointStyle ps)
		{
			return List.Contains(ps);
		}

		public void CopyTo(PointStyle[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(PointStyle ps)
		{
			return List.IndexOf(ps);
		}

		protected override void OnInsert(int index, object value)
		{
			// Gives ownership to every inserted PointStyle, whether it came through Add, Insert or
			// AddNewPointStyle, then asks the chart to refresh.
			PointStyle ps = value as PointStyle;
			if (ps != null)
			{
				ps.OwnerCollection = this;
			}
			base.OnInsert(index, value);
			NotifyChanges();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			// Clearing drops every style at once, so the handler count goes straight back to zero.
			customCount = 0;
			NotifyChanges();
		}

		protected override void OnRemove(int index, object value)
		{
			// Runs before the item leaves the list. The direct cast means only PointStyle items
			// are expected here.
			if (((PointStyle)value).HasSelectHandlers)
			{
				customCount--;
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			NotifyChanges();
		}

		internal void NotifyChanges()
		{
			if (chartData != null && notifyEnabled)
			{
				chartData.NotifyChanges();
			}
		}

		/// <summary>
		/// Returns the highlight style only when an active highlight targets a whole series with
		/// this index. Otherwise it returns null, whatever styles this collection holds.
		/// </summary>
		internal PointStyle GetSeriesStyle(int seriesIndex)
		{
			if (chartData != null && chartData.HighLight != null && chartData.HighLight.HasActivation)
			{
				PointStyle ps = chartData.HighLight.HighlightPointStyle;
				if (chartData.HighLight.PlotElement == PlotElementEnum.Series && ps.SeriesIndex == seriesIndex)
				{
					return ps;
				}
			}
			return null;
		}

		private void ResetValueCache()
		{
			maxYCache = double.MinValue;
			minYCache = double.MaxValue;
		}

		/// <summary>
		/// Computed on the first read after ResetValueCache from each series' cached maximum,
		/// skipping excluded and hidden series and hole values. For example, visible maxima 5 and 9
		/// with a hidden 12 give 9. If every series is skipped, double.MinValue remains and the
		/// next read recomputes.
		/// </summary>
		private double DataMaxY
		{
			get
			{
				if (maxYCache == double.MinValue && chartData != null)
				{
					foreach (ChartDataSeries series in chartData.SeriesList)
					{
						if (series.Display != SeriesDisplayEnum.Exclude && series.Display != SeriesDisplayEnum.Hide)
						{
							double value = series.MaxYCached;
							if (!chartData.IsHole(value) && value > maxYCache)
							{
								maxYCache = value;
							}
						}
					}
				}
				return maxYCache;
			}
		}

		/// <summary>
		/// Mirrors DataMaxY using each visible series' cached minimum, with double.MaxValue as the
		/// "not computed" sentinel.
		/// </summary>
		private double DataMinY
		{
			get
			{
				if (minYCache == double.MaxValue && chartData != null)
				{
					foreach (ChartDataSeries series in chartData.SeriesList)
					{
						if (series.Display != SeriesDisplayEnum.Exclude && series.Display != SeriesDisplayEnum.Hide)
						{
							double value = series.MinYCached;
							if (!chartData.IsHole(value) && value < minYCache)
							{
								minYCache = value;
							}
						}
					}
				}
				return minYCache;
			}
		}

		/// <summary>
		/// Precedence: an active highlight style wins first. It must match both indices when it
		/// targets points, and only the series index otherwise. After that comes the first list
		/// entry whose Selection rule matches. When styles exist, an out-of-range series index
		/// returns null.
		/// </summary>
		internal PointStyle FindPointStyle(int seriesIndex, int pointIndex)
		{
			if (chartData != null && chartData.HighLight != null && chartData.HighLight.HasActivation)
			{
				PointStyle highlight = chartData.HighLight.HighlightPointStyle;
				if (chartData.HighLight.PlotElement == PlotElementEnum.Points)
				{
					if (highlight.SeriesIndex == seriesIndex && highlight.PointIndex == pointIndex)
					{
						return highlight;
					}
				}
				else if (highlight.SeriesIndex == seriesIndex)
				{
					return highlight;
				}
			}

			notifyEnabled = true;
			if (Count > 0)
			{
				if (seriesIndex < 0 || (chartData != null && seriesIndex >= chartData.SeriesList.Count))
				{
					return null;
				}
				// The cache is dropped once per lookup so the Y extremes reflect current data,
				// then reused by every style checked in this scan.
				ResetValueCache();
				for (int i = 0; i < Count; i++)
				{
					PointStyle ps = this[i];
					switch (ps.Selection)
					{
						case PointStyleSelectionEnum.Custom:
							PointStyleSelectEventArgs e = new PointStyleSelectEventArgs(seriesIndex, pointIndex);
							// The collection's own flag is switched off while the handler runs, so
							// changes the handler makes are not forwarded to the chart.
							notifyEnabled = false;
							ps.RaiseSelect(e);
							notifyEnabled = true;
							if (e.Selected)
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.Index:
							if (ps.SeriesIndex == seriesIndex && ps.PointIndex == pointIndex)
							{
								return ps;
							}
							break;
						// Data-wide X extremes come from ChartData, while the Y extremes use this
						// collection's cache over visible series only.
						case PointStyleSelectionEnum.DataMaxX:
							if (MatchesValue(seriesIndex, pointIndex, chartData.MaxX, 0))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.DataMinX:
							if (MatchesValue(seriesIndex, pointIndex, chartData.MinX, 0))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.DataMaxY:
							if (MatchesValue(seriesIndex, pointIndex, DataMaxY, 1))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.DataMinY:
							if (MatchesValue(seriesIndex, pointIndex, DataMinY, 1))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.SeriesMaxX:
							// Series rules also need the style's own SeriesIndex to match; the
							// data-wide rules apply to any series.
							if (seriesIndex == ps.SeriesIndex && MatchesValue(seriesIndex, pointIndex, chartData[seriesIndex].MaxXCached, 0))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.SeriesMinX:
							if (seriesIndex == ps.SeriesIndex && MatchesValue(seriesIndex, pointIndex, chartData[seriesIndex].MinXCached, 0))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.SeriesMaxY:
							if (seriesIndex == ps.SeriesIndex && MatchesValue(seriesIndex, pointIndex, chartData[seriesIndex].MaxYCached, 1))
							{
								return ps;
							}
							break;
						case PointStyleSelectionEnum.SeriesMinY:
							if (seriesIndex == ps.SeriesIndex && MatchesValue(seriesIndex, pointIndex, chartData[seriesIndex].MinYCached, 1))
							{
								return ps;
							}
							break;
					}
				}
			}
			return null;
		}

		internal bool MatchesValue(int seriesIndex, int pointIndex, double value, int dimension)
		{
			ChartDataSeries series = chartData[seriesIndex];
			if (pointIndex >= 0 && pointIndex < series.X.Count)
			{
				if (Convert.ToDouble(dimension == 0 ? series.X[pointIndex] : series.Y[pointIndex]) == value)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the largest Offset, never below 0, so an empty collection or all-negative
		/// offsets give 0.
		/// </summary>
		internal int MaxOffset()
		{
			int max = 0;
			for (int i = 0; i < Count; i++)
			{
				PointStyle ps = this[i];
				if (ps.Offset > max)
				{
					max = ps.Offset;
				}
			}
			return max;
		}

		/// <summary>
		/// Returns null when the collection is empty or the series index is out of range; otherwise
		/// it returns a possibly empty array. The array holds Index styles of this series whose
		/// point lies in [firstPoint, lastPoint] inclusive, plus every Custom style, each only if
		/// its line pattern is not None. Data-extreme rules are never included.
		/// </summary>
		internal PointStyle[] GetVisibleLineStyles(int seriesIndex, int firstPoint, int lastPoint)
		{
			PointStyle[] result = null;
			if (Count > 0)
			{
				if (seriesIndex < 0 || (chartData != null && seriesIndex >= chartData.SeriesList.Count))
				{
					return null;
				}
				ArrayList list = new ArrayList();
				for (int i = 0; i < Count; i++)
				{
					PointStyle ps = this[i];
					if (ps.Selection == PointStyleSelectionEnum.Index)
					{
						if (ps.SeriesIndex == seriesIndex && ps.PointIndex >= firstPoint && ps.PointIndex <= lastPoint && ps.LineStyle.Pattern != LinePatternEnum.None)
						{
							list.Add(ps);
						}
					}
					else if (ps.Selection == PointStyleSelectionEnum.Custom && ps.LineStyle.Pattern != LinePatternEnum.None)
					{
						list.Add(ps);
					}
				}
				result = (PointStyle[])list.ToArray(typeof(PointStyle));
			}
			return result;
		}
	}
}
