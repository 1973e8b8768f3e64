using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A collection of <see cref="TrendLine"/> objects.
	/// </summary>
	/// <remarks>
	/// Trend lines allow you to visually identify trends in your data.
	/// You can define this property at design time using the Trend Lines
	/// collection editor or you can wait until run time and add a trend
	/// line using the <see cref="AddNewTrendLine"/> method.
	/// </remarks>
	[Editor(typeof(TrendLinesCollectionEditor), typeof(UITypeEditor))]
	public class TrendLinesCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Set by the owning chart data; stays null for a collection not yet attached, in which
		/// case NotifyChanges does nothing.
		/// </summary>
		private ChartData _chartData;
		internal ChartData ChartOwner { get { return _chartData; } set { _chartData = value; } }

		internal TrendLinesCollection() {}

		/// <summary>
		/// Gets the <see cref="TrendLine"/> object at the specified index in the collection.
		/// </summary>
		public TrendLine this[int i] { get { return (TrendLine)this.List[i]; } }

		/// <summary>
		/// Stacked groups get no trend lines at all, so this returns before any line is visited.
		/// </summary>
		internal void DrawTrendLines(Graphics g, ChartGroup cg)
		{
			if(cg.Stacked)
				return;
			//iterate through the tls in the collection, calling all trend lines that are not set to not be visible
			foreach(TrendLine t in this)
				if(t.Visible)
					t.Draw(g, cg);
		}
		// plotOverData - draws only the trend lines whose PlotOverData setting matches this value
		internal void DrawFilteredTrendLines(Graphics g, ChartGroup cg, bool plotOverData)
		{
			// Same stacked check as DrawTrendLines. This overload is called once per layer, so
			// each visible line is drawn on only the pass whose plotOverData matches its own
			// setting.
			if(cg.Stacked)
				return;
			//iterate through the tls in the collection, calling all trend lines that are not set to not be visible
			foreach(TrendLine t in this)
				if(t.SeriesIndex >= 0 && t.PlotOverData == plotOverData && t.Visible)
					t.Draw(g, cg);
		}
		/// <summary>
		/// Append new instance of the <see cref="TrendLine"/> object to the end of the collection.
		/// </summary>
		/// <returns>The <see cref="TrendLine"/> object was added to the collection.</returns>
		public TrendLine AddNewTrendLine()
		{
			// The new line is added before its colour is set, so OnInsert has already given it its
			// TrendLines owner when UpdateAutoColor runs.
			TrendLine tl = new TrendLine();
			this.List.Add(tl);
			// Runs after the insert has already raised a redraw request; the colour change is
			// picked up by that pending repaint.
			tl.UpdateAutoColor();
			return tl;
		}
		/// <summary>
		/// Appends instance of the <see cref="TrendLine"/> object to the end of the collection.
		/// </summary>
		/// <param name="tl">The <see cref="TrendLine"/> object to add.</param>
		/// <returns>The index at which the <see cref="TrendLine"/> object was added.</returns>
		public int Add(TrendLine tl) { return this.List.Add(tl); }
		/// <summary>
		/// Inserts instance of the <see cref="TrendLine"/> object to the collection at a specified index.
		/// </summary>
		/// <param name="index">The index that specifies where to add the new object.</param>
		/// <param name="tl">The <see cref="TrendLine"/> object to insert.</param>
		public void Insert(int index, TrendLine tl) { this.List.Insert(index, tl); }
		/// <summary>
		/// Removes the specified <see cref="TrendLine"/> object from the collection.
		/// </summary>
		/// <param name="tl">The <see cref="TrendLine"/> object to remove.</param>
		public void Remove(TrendLine tl) { this.List.Remove(tl); }
		/// <summary>
		/// Determines whether the the specified <see cref="TrendLine"/> object
		/// is already a member of this collection.
		/// </summary>
		/// <param name="tl">The <see cref="TrendLine"/> object to check for existence.</param>
		/// <returns>true if the specified object is already a member of this collection, false otherwise.</returns>
		public bool Contains(TrendLine tl) { return this.List.Contains(tl); }
		/// <summary>
		/// Copies an entire <see cref="TrendLinesCollection"/> into an existing
		/// array at a specified location within the array.
		/// </summary>
		/// <param name="array">An array representing a copy of the collection.</param>
		/// <param name="index">The index in the array where copying is to begin.</param>
		public void CopyTo(TrendLine[] array, int index) { this.List.CopyTo(array, index); }
		/// <summary>
		/// Retrieves the numeric index of the specified <see cref="TrendLine"/> object,
		/// if it exists in this collection. If it doesn't exist in this collection, it will return -1.
		/// </summary>
		/// <param name="tl">The <see cref="TrendLine"/> object to retrieve the index of.</param>
		/// <returns>An integer representing the index of the specified <see cref="TrendLine"/> object in this collection.</returns>
		public int IndexOf(TrendLine tl) { return this.List.IndexOf(tl); }
		/// <summary>
		/// Performs additional custom processes before inserting
		/// a new element into the <see cref="TrendLinesCollection"/> instance.
		/// </summary>
		/// <param name="index">The zero-based index at which to insert the new element</param>
		/// <param name="value">The new value of the element at index.</param>
		protected override void OnInsert(int index, object value)
		{
			// Any TrendLine added through Add, Insert or AddNewTrendLine passes through here and
			// gets its owner back-reference set. Other object types pass through unchanged.
			TrendLine template = value as TrendLine;
			if (template != null)
				template.TrendLines = this;
			// The back-reference is set before the base call, so the line already knows its
			// collection when the item is stored.
			base.OnInsert(index, value);
		}
		/// <summary>
		/// Performs additional custom processes when after a value is inserted
		/// into the <see cref="TrendLinesCollection"/> instance.
		/// </summary>
		/// <param name="index">The zero-based index at which to insert the new element</param>
		/// <param name="value">The new value of the element at index.</param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			// Every change to the list ends in NotifyChanges, so callers never need to ask for a
			// redraw after Add, Insert, Remove, Clear or an indexed set.
			NotifyChanges();
		}
		/// <summary>
		/// Performs additional custom processes when after removing a value
		/// from the <see cref="TrendLinesCollection"/> instance.
		/// </summary>
		/// <param name="index">The zero-based index at which to remove the element</param>
		/// <param name="value">The new value of the element at index.</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			NotifyChanges();
		}
		/// <summary>
		/// Performs additional custom processes when after clearing the contents
		/// of the <see cref="TrendLinesCollection"/> instance.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			NotifyChanges();
		}
		/// <summary>
		/// Performs additional custom processes when after setting a value
		/// in the <see cref="TrendLinesCollection"/> instance.
		/// </summary>
		/// <param name="index">The zero-based index at which to remove the element</param>
		/// <param name="oldValue">The old value of the element at index.</param>
		/// <param name="newValue">The new value of the element at index.</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			NotifyChanges();
		}

		/// <summary>
		/// Sets the chart's refresh flag and then invalidates it. Does nothing until the collection
		/// has an owner that is attached to a chart.
		/// </summary>
		internal void NotifyChanges()
		{
			if(_chartData != null && _chartData.ParentChart != null)
			{
				_chartData.ParentChart.Dirty = true;
				_chartData.ParentChart.Invalidate();
			}
		}
		/// <summary>
		/// Clears the fitted regression of every line so each one is computed again on the next
		/// draw.
		/// </summary>
		internal void ResetTrendLines()
		{
			foreach(TrendLine i in this)
				i.ResetRegression();
		}
	}
}
