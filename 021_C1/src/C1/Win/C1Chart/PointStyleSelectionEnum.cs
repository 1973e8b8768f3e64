using System;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Specify the points where the <see cref="PointStyleSelectEventHandler"/> event is fired.
	/// </summary>
	public enum PointStyleSelectionEnum
	{
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event is fired for all data points.
		/// </summary>
		Index,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with the maximum X axis value.
		/// </summary>
		DataMaxX,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with the minimum X axis value.
		/// </summary>
		DataMinX,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with the maximum Y axis value.
		/// </summary>
		DataMaxY,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with the minimum Y axis value.
		/// </summary>
		DataMinY,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with 
		/// the maximum X axis value for each series.
		/// </summary>
		SeriesMaxX,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with 
		/// the minimum X axis value for each series.
		/// </summary>
		SeriesMinX,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with 
		/// the maximum Y axis value for each series.
		/// </summary>
		SeriesMaxY,
		
		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event fires only for the data point with
		/// the minimum Y axis value for each series.
		/// </summary>
		SeriesMinY,

		/// <summary>
		/// The <see cref="PointStyleSelectEventHandler"/> event can be used to select a subset of points to
		/// apply point styles to and override all previous settings. 
		/// </summary>
		Custom,
	};
}
