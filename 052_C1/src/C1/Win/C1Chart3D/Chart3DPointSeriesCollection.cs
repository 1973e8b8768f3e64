namespace C1.Win.C1Chart3D
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// Container for point series, belong to <see cref="Chart3DDataSetPoint"/> data set.
	/// </summary>
	[Editor(typeof(C1.Win.C1Chart3D.Chart3DPointSeriesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class Chart3DPointSeriesCollection : CollectionBase
	{
		internal Chart3DDataSetPoint Owner;

		internal Chart3DPointSeriesCollection()
		{
		}

		/// <summary>
		/// Gets the series of collection point by number.
		/// </summary>
		public Chart3DPointSeries this[int i]
		{
			get
			{
				return (Chart3DPointSeries)InnerList[i];
			}
		}

		/// <summary>
		/// Searches for a specified series and returns its index.
		/// </summary>
		/// <param name="series">series</param>
		/// <returns>series Point<see cref="Chart3DDataSetPoint"/></returns>
		public int IndexOf(Chart3DPointSeries series)
		{
			return List.IndexOf(series);
		}

		/// <summary>
		/// Adds a series to the chart and returns the index of the newly added series.
		/// </summary>
		/// <param name="series">series</param>
		/// <returns>series Point<see cref="Chart3DDataSetPoint"/></returns>
		public int Add(Chart3DPointSeries series)
		{
			int i = List.Add(series);

			this.AddSeriesName(series, i);
			return i;
		}

		/// <summary>
		/// Inserts a series into the collection at the specified position.
		/// </summary>
		/// <param name="index">index</param>
		/// <param name="series">series</param>
		public void Insert(int index, Chart3DPointSeries series)
		{
			List.Insert(index, series);

			this.AddSeriesName(series, index);
		}

		/// <summary>
		/// Determines whether a Chart3DPointSeries is in the collection.
		/// </summary>
		/// <param name="series">series</param>
		/// <returns>series Point<see cref="Chart3DDataSetPoint"/></returns>
		public bool Contains(Chart3DPointSeries series)
		{
			return (List.Contains(series));
		}

		/// <summary>
		/// Searches for a specified series and copies it to a compatible one-dimensional array at the specified index.
		/// </summary>
		/// <param name="array">array</param>
		/// <param name="index">index</param>
		public void CopyTo(Chart3DPointSeries[] array, int index)
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Removes the first occurrence of a specific series.
		/// </summary>
		/// <param name="series">series</param>
		public void Remove(Chart3DPointSeries series)
		{
			List.Remove(series);
		}

		/// <summary>
		/// Adds series to collection.
		/// </summary>
		/// <param name="series">series</param>
		public void AddRange(Chart3DPointSeries[] series)
		{
			int count = series != null ? series.Length : 0;
			if(series == null || count == 0) return;

			InnerList.AddRange(series);

			// AddRange bypasses the OnInsert hooks, so ownership, style adoption and reindexing
			// are repeated here, and only when notification is not suppressed.
			if(Owner != null && !Owner.SuppressNotify)
			{
				for(int i = 0; i < count; i++)
				{
					Chart3DPointSeries newSer = series[i];
					newSer.Owner = Owner;

					if(newSer.LocalStyle != null && Owner.OwnerData != null)
					{
						Chart3DStylesCollection tmpSt = Owner.OwnerData.Chart.ChartGroups.ChartStyles;

						// Reuses the style if the chart already has it, so two series with the
						// same style share one slot.
						newSer.StyleSlot = tmpSt.IndexOf(newSer.LocalStyle);
						if(newSer.StyleSlot == -1)
							newSer.StyleSlot = tmpSt.Add(newSer.LocalStyle);

						// Cleared so Style reads from the chart list from now on.
						newSer.LocalStyle = null;
					}
				}

				Owner.RebuildPointIndex();
				Owner.NotifyChanges();
			}
		}

		/// <summary>
		/// Delete series of points by the specified index.
		/// </summary>
		/// <param name="index">index</param>
		/// <param name="count">count</param>
		public void RemoveRange(int index, int count)
		{
			// RemoveRange also bypasses OnRemove, so removed series keep their Owner reference.
			InnerList.RemoveRange(index, count);

			if(Owner != null && !Owner.SuppressNotify)
			{
				Owner.RebuildPointIndex();
				Owner.NotifyChanges();
			}
		}

		private string SetSerieLabel()
		{
			string temp = "";

			// Returns the first "series N" not used yet. At Int16.MaxValue it stops and accepts
			// the name even if it is taken, which bounds the loop.
			for (int i = 0; true; i++)
			{
				string s = "series " + i;
							
				bool b = true;

				for (int j = 0; j < this.Count; j++)
				{
					if (this[j] != null && this[j].Label == s)
					{
						b = false;
						break;
					}
				}

				if (b || i >= Int16.MaxValue)
				{
					temp = s;
					break;
				}
			}

			return temp;
		}

		private void AddSeriesName(Chart3DPointSeries series, int index)
		{
			if(series.LabelText.Length == 0)
				series.LabelText = SetSerieLabel();
		}

		/// <summary>
		/// Called before series is inserted into the collection.
		/// <seealso cref="CollectionBase"/>
		/// </summary>	
		/// <param name="index">index of the new series</param>
		/// <param name="value">value to be inserted</param>
		protected override void OnInsert(int index, Object value)
		{
			Chart3DPointSeries ser = null;

			if (value is Chart3DPointSeries)
			{
				ser = (Chart3DPointSeries)value;
				// Owner is set before insertion so the new series can reach the data set during
				// the notifications that follow.
				ser.Owner = Owner;
			}

			// A value that is not a Chart3DPointSeries gives null here, and AddSeriesName then
			// throws.
			AddSeriesName(ser, index);

			base.OnInsert(index, value);
		}

		/// <summary>
		/// Called after series is inserted into the collection.
		/// <seealso cref="CollectionBase"/>
		/// </summary>	
		/// <param name="index">index of the new series</param>
		/// <param name="value">inserted value</param>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete (index, value);

			// InsertSeries sets SuppressNotify so it can fix up the point array itself instead of
			// rebuilding.
			if(Owner != null && !Owner.SuppressNotify)
			{
				Owner.RebuildPointIndex();
				Owner.NotifyChanges();
			}
		}

		/// <summary>
		/// Called before series is removed from the collection.
		/// <seealso cref="CollectionBase"/>
		/// </summary>		
		/// <param name="index">index of removing series</param>
		/// <param name="value">series, which will be removed</param>
		protected override void OnRemove(int index, object value)
		{
			if (value is Chart3DPointSeries)
				((Chart3DPointSeries)value).Owner = null;

			base.OnRemove(index, value);
		}

		/// <summary>
		/// Called after series is removed from the collection.
		/// <seealso cref="CollectionBase"/>
		/// </summary>		
		/// <param name="index">index of removed series</param>
		/// <param name="value">removed series</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnInsertComplete (index, value);
	
			if(Owner != null && !Owner.SuppressNotify)
			{
				Owner.RebuildPointIndex();
				Owner.NotifyChanges();
			}
		}

		/// <summary>
		/// Occur after the collection is clear
		/// <seealso cref="CollectionBase"/>
		/// </summary>	
		protected override void OnClearComplete()
		{
			base.OnClearComplete ();

			// Series labels feed the legend, so clearing the collection resets it.
			if(Owner != null && Owner.OwnerData != null && Owner.OwnerData.Chart != null && Owner.OwnerData.Chart.legend != null)
				Owner.OwnerData.Chart.legend.ResetLegend();

			if(Owner != null && !Owner.SuppressNotify)
			{
				Owner.RebuildPointIndex();
				Owner.NotifyChanges();
			}
		}
	}
}
