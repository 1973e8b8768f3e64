using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents a <see cref="System.EventArgs"/> object with a chart transform data. 
	/// </summary>
	public class TransformEventArgs : EventArgs
	{
		/// <summary>
		/// The six limits are the proposed axis ranges; handlers may overwrite them before the
		/// chart applies them.
		/// </summary>
		private double _minX;
		private double _minY;
		private double _minY2;

		private double _maxX;
		private double _maxY;
		private double _maxY2;

		/// <summary>
		/// Starts false; a handler sets it to true to cancel the transformation.
		/// </summary>
		private bool _cancel;

		internal TransformEventArgs(
			double minX, double minY, double minY2,
			double maxX, double maxY, double maxY2)
		{
			_minX = minX;
			_minY = minY;
			_minY2 = minY2;
			_maxX = maxX;
			_maxY = maxY;
			_maxY2 = maxY2;
		}

		/// <summary>
		/// Gets or sets the new AxisX minimum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisX minimum.")]
		public double MinX
		{
			get { return _minX; }
			set { _minX = value; }
		}

		/// <summary>
		/// Gets or sets the new AxisY minimum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisY minimum.")]
		public double MinY
		{
			get { return _minY; }
			set { _minY = value; }
		}

		/// <summary>
		/// Gets or sets the new AxisY2 minimum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisY2 minimum.")]
		public double MinY2
		{
			get { return _minY2; }
			set { _minY2 = value; }
		}

		/// <summary>
		/// Gets or sets the new AxisX maximum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisX maximum.")]
		public double MaxX
		{
			get { return _maxX; }
			set { _maxX = value; }
		}

		/// <summary>
		/// Gets or sets the new AxisY maximum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisY maximum.")]
		public double MaxY
		{
			get { return _maxY; }
			set { _maxY = value; }
		}

		/// <summary>
		/// Gets or sets the new AxisY2 maximum. 
		/// </summary>
		[LocalizedDescription("Gets or sets the new AxisY2 maximum.")]
		public double MaxY2
		{
			get { return _maxY2; }
			set { _maxY2 = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the transformation should be canceled. 
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether the transformation should be canceled.")]
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

	/// <summary>
	/// Represents a <see cref="System.EventArgs"/> object with a chart data series drawing parameters.
	/// </summary>
	public class DrawDataSeriesEventArgs : EventArgs
	{
		private int _groupIndex, _seriesIndex;
		private Brush _brush;
		private Pen _pen;
		/// <summary>
		/// Both flags default to true, so a brush or pen assigned by a handler is disposed by the
		/// chart unless the handler clears the flag, for example when it reuses a cached object.
		/// </summary>
		private bool _disposePen = true, _disposeBrush = true;
		private RectangleF _boundingRect = RectangleF.Empty;
		/// <summary>
		/// Only the four-argument constructor can set this; the three-argument one leaves it false.
		/// </summary>
		private bool _isLegend = false;

		internal DrawDataSeriesEventArgs(int groupIndex, int seriesIndex, RectangleF rect)
		{
			_groupIndex = groupIndex;
			_seriesIndex = seriesIndex;
			_boundingRect = rect;
		}

		internal DrawDataSeriesEventArgs(int groupIndex, int seriesIndex, RectangleF rect, bool isLegend)
		{
			_groupIndex = groupIndex;
			_seriesIndex = seriesIndex;
			_boundingRect = rect;
			_isLegend = isLegend;
		}

		/// <summary>
		/// Gets index of chart group. 
		/// </summary>
		[LocalizedDescription("Gets index of chart group.")]
		public int GroupIndex
		{
			get { return _groupIndex; }
		}

		/// <summary>
		/// Gets index of chart data series. 
		/// </summary>
		[LocalizedDescription("Gets index of chart data series.")]
		public int SeriesIndex
		{
			get { return _seriesIndex; }
		}

		/// <summary>
		/// Gets or sets a brush that will be used for data plotting. 
		/// </summary>
		[LocalizedDescription("Gets or sets a brush that will be used for data plotting.")]
		public Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the brush should be disposed by chart. 
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether the brush should be disposed by chart.")]
		public bool DisposeBrush
		{
			get { return _disposeBrush; }
			set { _disposeBrush = value; }
		}
		
		/// <summary>
		/// Gets or sets a pen that will be used for data plotting. 
		/// </summary>
		[LocalizedDescription("Gets or sets a pen that will be used for data plotting.")]
		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the pen should be disposed by chart. 
		/// </summary>
		[LocalizedDescription("Gets or sets a value indicating whether the pen should be disposed by chart.")]
		public bool DisposePen
		{
			get { return _disposePen; }
			set { _disposePen = value; }
		}

		/// <summary>
		/// Gets bounds in that data series will be plotted. 
		/// </summary>
		[LocalizedDescription("Gets bounds in that data series will be plotted.")]
		public RectangleF Bounds
		{
			get { return _boundingRect; }
		}

		/// <summary>
		/// Gets a value indicating whether the legend item is drawing. 
		/// </summary>
		[LocalizedDescription("Gets a value indicating whether the legend item is drawing.")]
		public bool IsLegend
		{
			get { return _isLegend; }
		}

		/// <summary>
		/// Releases only what the chart owns according to the Dispose flags; null brush or pen is
		/// skipped. Call once per event after drawing, since a second call would dispose the same
		/// objects again.
		/// </summary>
		internal void DisposeOwnedObjects()
		{
			if (this.DisposeBrush && this.Brush != null)
			{
				this.Brush.Dispose();
			}

			if (this.DisposePen && this.Pen != null)
			{
				this.Pen.Dispose();
			}
		}
	}
}
