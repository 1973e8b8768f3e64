/*
 * Keeps a point data set as an ordered collection of series and mirrors all their points into one
 * flat PointArray of DepthPoint copies. In each copy, Rank is the series index and DrawOrder is
 * the position within that series. The rebuild methods and the series collection's insert and
 * remove hooks regenerate that array, while InsertSeries and ReplaceSeriesPoints patch it
 * directly. SuppressNotify stops the collection hooks from rebuilding and notifying while
 * InsertSeries does its own patching. Coordinate ranges are computed lazily in SyncProps and
 * cached until a change clears PropsValid.
 */
namespace C1.Win.C1Chart3D
{
	using System;
	using System.ComponentModel;

	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Chart3DDataSetPoint : Chart3DDataSet
	{
		/// <summary>
		/// InsertSeries sets this around the collection insert so the collection's hooks skip their
		/// rebuild and NotifyChanges.
		/// </summary>
		internal bool SuppressNotify;
		internal Chart3DPointSeriesCollection SeriesList = new Chart3DPointSeriesCollection();

		public Chart3DDataSetPoint():base(DataLayoutEnum.PointData)
		{
			SeriesList.Owner = this;
		}

		/// <summary>
		/// Gets series of points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("Gets point series collection")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[TypeReference(typeof(Chart3DPointSeries))]
		public Chart3DPointSeriesCollection SeriesCollection
		{
			get { return SeriesList; }
		}

		/// <summary>
		/// Works in two passes. The total point count first sizes the flat array, then each series'
		/// points are copied in order, with FirstPointIndex recording where that series starts.
		/// Example: series of 3 and 2 points give 5 entries, with the second series starting at 3.
		/// </summary>
		internal void RebuildPoints()
		{
			int countp = 0;

			foreach(Chart3DPointSeries serie in SeriesCollection)
			{
				serie.Owner = this;
				if(serie.PointArray != null)
					countp += serie.PointArray.Length;
			}

			PointArray = new DepthPoint[countp];

			int k = 0;
			for(int i = 0; i < SeriesCollection.Count; i++)
			{
				Chart3DPointSeries serie = SeriesCollection[i];
				serie.FirstPointIndex = k;

				if(serie.PointArray != null)
				{
					for(int j = 0; j < serie.PointArray.Length; j++)
					{
						PointArray[k] = new DepthPoint(serie.PointArray[j]);
						PointArray[k].Rank = i;
						PointArray[k].DrawOrder = j;

						k++;
					}
				}
			}

			PropsValid = false;
		}

		/// <summary>
		/// Same rebuild as RebuildPoints, except that it also sets each series' CachedIndex to its
		/// position and does not reassign Owner.
		/// </summary>
		internal void RebuildPointIndex()
		{
			int countp = 0;

			foreach(Chart3DPointSeries serie in SeriesCollection)
				if(serie.PointArray != null)
					countp += serie.PointArray.Length;

			PointArray = new DepthPoint[countp];
			
			int k = 0;
			for(int i=0;i<SeriesCollection.Count;i++) 
			{
				Chart3DPointSeries serie = SeriesCollection[i];
				serie.FirstPointIndex = k;

				if(serie.PointArray != null)
				{
					for(int j = 0; j < serie.PointArray.Length; j++)
					{
						PointArray[k] = new DepthPoint(serie.PointArray[j]);
						PointArray[k].Rank = i;
						PointArray[k].DrawOrder = j;
						k++;
					}
				}

				serie.CachedIndex = i;
			}

			PropsValid = false;
		}

		protected internal override void Refresh()
		{
			// The flat array is regenerated from the series on every refresh, so direct edits to
			// it do not survive one.
			RebuildPoints();
			base.Refresh();
		}

		/// <summary>
		/// Adds series to data set.
		/// </summary>
		/// <param name="points">points to be added</param>
		/// <returns>index of added series</returns>
		public int AddSeries(Chart3DPoint[] points)
		{
			// The new series goes at the end, so its index equals the count before insertion.
			int index = SeriesCollection.Count;

			InsertSeries(index, points);

			NotifyChanges();

			return index;
		}

		internal void ReplaceSeriesPoints(int seriesNumber, Chart3DPoint[] points)
		{	
			int k = 0, countp = 0;
			if(PointArray != null)
				countp = PointArray.Length;

			Chart3DPointSeries ser = SeriesCollection[seriesNumber];

			// The replaced series' current count is taken out and the whole of points is put in.
			int newlen = countp - ser.Count + points.Length;

			// The new length uses the series' current Count, so that Count must still match the
			// number of flat entries carrying this rank. Example: 10 flat points, 3 in the series
			// and 5 new ones give 12.
			DepthPoint[] pts = new DepthPoint[newlen];

			// Points of other series keep their order and move to the front, and the new points
			// follow at the end with DrawOrder counting up from 0. The series object's own
			// PointArray is not changed here.
			if(PointArray != null)
			{
				for(int i=0;i<countp;i++)
				{
					if(PointArray[i].Rank != seriesNumber)
					{					
						pts[k] = PointArray[i];
						k++;
					}
				}
			}

			for(int i = 0; i < points.Length; i++)
			{
				pts[i + k] = new DepthPoint(points[i]); 
				pts[i + k].Rank = seriesNumber;
				pts[i + k].DrawOrder = i;
			}					
		
			PointArray = pts;

			PropsValid = false;
		}

		internal void InsertSeries(int seriesNumber, Chart3DPoint[] points)
		{
			int i;

			// Whatever position the series takes in the collection, its points are appended to the
			// end of the flat array.
			Chart3DPointSeries ser = new Chart3DPointSeries(this);
			ser.FirstPointIndex = 0;			
			ser.PointArray = points;

			if(PointArray != null)
				ser.FirstPointIndex = PointArray.Length;
		
			DepthPoint[] p = new DepthPoint[ser.FirstPointIndex + ser.Count];

			if(PointArray != null)
				for(i = 0; i < ser.FirstPointIndex; i++)  
					p[i] = PointArray[i];

			PointArray = p;

			SuppressNotify = true;
			SeriesList.Insert(seriesNumber, ser);
			SuppressNotify = false;

			// Existing points of series at or after the insert position move up one rank, so ranks
			// keep matching collection order. Example: inserting at 1 among series 0 to 2 turns
			// ranks 1 and 2 into 2 and 3.
			for(i = 0; i < ser.FirstPointIndex; i++)
				if(PointArray[i].Rank >= seriesNumber)
					PointArray[i].Rank += 1;

			for(i = 0; i < ser.Count; i++)
			{
				PointArray[i + ser.FirstPointIndex] = new DepthPoint(points[i]); 

				PointArray[i + ser.FirstPointIndex].Rank = seriesNumber;
				PointArray[i + ser.FirstPointIndex].DrawOrder = i;
			}

			PropsValid = false;
		}

		/// <summary>
		/// Remove series from data set.
		/// </summary>
		/// <param name="index">series index to remove</param>
		public void RemoveSeries(int index)
		{
			// An empty collection is ignored. Otherwise the collection's remove hooks detach the
			// series and rebuild the flat array unless SuppressNotify is set.
			if(SeriesList.Count == 0) return;

			if(SeriesList[index] == null)
				return;

			SeriesList.RemoveAt(index);
			PropsValid = false;

			NotifyChanges();
		}

		protected internal override Chart3DSymbolStyle GetSStyleByHash(int hashvalue)
		{
			// The value is used directly as a series index.
			return SeriesList[hashvalue].CurrentSymbolStyle;
		}

		protected internal override Chart3DLineStyle GetLStyleByHash(int hashvalue)
		{ 
			return SeriesList[hashvalue].CurrentLineStyle;
		}

		protected internal override int GetColumnByPointIndex(int pointIndex)
		{
			// For point data, a point's column is its position within the series and its row is
			// the series index.
			return Points[pointIndex].DrawOrder;
		}

		protected internal override int GetRowByPointIndex(int pointIndex)
		{
			return Points[pointIndex].Rank;
		}

		protected internal override void SyncProps()
		{
			// Nothing is recomputed for a null or empty flat array, and PropsValid then stays
			// false.
			if(!PropsValid && PointArray != null && PointArray.Length != 0)
			{
				// Ranges restart at NaN and are widened by ExpandRange with each non-null point.
				// The upper Z bound is kept in FromFlatArray, which MaxZ returns.
				MinXValue = double.NaN;
				MinYValue = double.NaN;
				MinZValue = double.NaN;
				MaxXValue = double.NaN;
				MaxYValue = double.NaN;
				FromFlatArray = double.NaN;

				foreach(DepthPoint p in PointArray)
				{
					if(p != null)
					{
						ExpandRange(p.X, ref MinXValue, ref MaxXValue);
						ExpandRange(p.Y, ref MinYValue, ref MaxYValue);
						ExpandRange(p.Z, ref MinZValue, ref FromFlatArray);
					}
				}
				PropsValid = true;
			}
		}

		/// <summary>
		/// Gets the data set minimal x-coordinate.
		/// </summary>
		public override double MinX
		{
			get
			{
				// Each range getter syncs first, so a value read after a change reflects the
				// current points.
				SyncProps();		
				return MinXValue;
			}
		}
	
		/// <summary>
		/// Gets the data set minimal y-coordinate.
		/// </summary>
		public override double MinY
		{
			get
			{
				SyncProps();		
				return MinYValue;
			}
		}

		/// <summary>
		/// Gets the data set minimal z-coordinate.
		/// </summary>
		public override double MinZ
		{
			get
			{
				SyncProps();		
				return MinZValue;
			}
		}

		/// <summary>
		/// Gets the data set maximal x-coordinate.
		/// </summary>
		public override double MaxX
		{
			get
			{
				SyncProps();
				return MaxXValue;
			}
		}

		/// <summary>
		/// Gets the data set maximal y-coordinate.
		/// </summary>
		public override double MaxY
		{
			get
			{
				SyncProps();
				return MaxYValue;
			}
		}

		/// <summary>
		/// Gets the data set maximal z-coordinate.
		/// </summary>
		public override double MaxZ
		{
			get
			{
				SyncProps();
				return FromFlatArray;
			}
		}

		internal Chart3DPointSeries FindSeries(string name)
		{
			// Returns the first series whose label matches exactly, or null.
			foreach(Chart3DPointSeries ser in SeriesList)
				if(ser.Label == name)
					return ser;

			return null;
		}

		/// <summary>
		/// Gets or sets series points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Chart3DPoint this[int ser, int num]
		{
			get
			{
				// The getter returns a new Chart3DPoint, so changing it leaves the data set
				// untouched. The setter writes into the stored point, clears PropsValid and
				// notifies.
				DepthPoint p = GetPoint(ser, num);

				return new Chart3DPoint(p.X, p.Y, p.Z);
			}
			set
			{
				DepthPoint p = GetPoint(ser, num);

				p.X = value.X;
				p.Y = value.Y;
				p.Z = value.Z;

				PropsValid = false;
				NotifyChanges();
			}
		}

		protected internal override object GetPointInternal(int serIndex, int num)
		{
			// Out-of-range series or point numbers give null, while valid numbers whose point is
			// missing from the flat array throw IndexOutOfRangeException.
			if(serIndex < 0 || serIndex >= SeriesList.Count)
				return null;

			if(num < 0 || num >= SeriesList[serIndex].Count)
				return null;

			int i, j= serIndex;
			// Linear search for the entry whose Rank and DrawOrder match.
			for(i=0;i<Points.Length;i++)
			{
				if(j == Points[i].Rank && Points[i].DrawOrder == num)
				{
					return Points[i];
				}
			}

			throw new IndexOutOfRangeException();
		}

		internal int GetPointIndexOffset(int a, int b)
		{
			// Adds the point counts of all earlier series to b. Example: series of 3 and 5 points
			// with a = 1 and b = 2 give 5.
			int temp = b;

			for(int i = 0; i < a; i++)
				temp += SeriesList[i].Count;

			return temp;
		}

		internal override Chart3DData ChartData
		{
			get
			{
				return base.ChartData;
			}
			set
			{   
				// When a set that has a chart is detached, each series' shared style is copied
				// into LocalStyle and its index is cleared. This must happen before base.ChartData
				// changes, while Style still resolves through the current chart.
				if(value == null && this.OwnerData != null)
				{
					foreach(Chart3DPointSeries serie in SeriesList)
					{
						serie.LocalStyle = serie.Style;
						serie.StyleIndex = -1;
					}
				}

				base.ChartData = value;

				// On attach, a carried local style is found by IndexOf in the chart's styles, or
				// added if absent, and its slot is kept. Series without one get the first free
				// slot from EnsureStyleIndex.
				if(this.OwnerData != null)
				{
					foreach(Chart3DPointSeries serie in SeriesList)
					{
						if(serie.LocalStyle != null)
						{
							Chart3DStylesCollection tmpSt = this.OwnerData.Chart.ChartGroups.ChartStyles;

							serie.StyleSlot = tmpSt.IndexOf(serie.LocalStyle);
							if(serie.StyleSlot == -1)
								serie.StyleSlot = this.OwnerData.Chart.ChartGroups.ChartStyles.Add(serie.LocalStyle);

							serie.LocalStyle = null;
						}
						else
						{
							serie.EnsureStyleIndex();
						}
					}
				}
			}
		}
	}
}
