using System;
using System.Collections.Generic;
using System.Linq;

namespace C1.Chart
{
	/// <summary>
	/// The data extents of a chart's series, worked out before layout: the x and y limits (with stacking),
	/// the x values in use, the smallest x step and the data types.
	/// </summary>
	public class DataInfo
	{
		double _minX, _maxX, _minY, _maxY, _deltaX;
		DataType? _typeX, _typeY;
		List<double> _xvals = new List<double>();

		/// <summary>
		/// Number of data points of all analysed series.
		/// </summary>
		public int NPts { get; private set; }

		public double getMinX() { return _minX; }
		public double getMaxX() { return _maxX; }
		public double getMinY() { return _minY; }
		public double getMaxY() { return _maxY; }
		public double getDeltaX() { return _deltaX; }
		public List<double> getXVals() { return _xvals; }
		public DataType? GetDataTypeX() { return _typeX; }
		public DataType? GetDataTypeY() { return _typeY; }

		/// <summary>
		/// Starts a new analysis: drops the results of the previous one.
		/// </summary>
		public void InitGroupData(IList<ISeries> seriesList)
		{
			_minX = _maxX = _minY = _maxY = double.NaN;
			_deltaX = double.NaN;
			_typeX = _typeY = null;
			_xvals = new List<double>();
			NPts = 0;
		}

		/// <summary>
		/// Works out the limits of the plotted series. Series without x values use <paramref name="xvals"/>
		/// (the chart's x items) or the point index; stacked charts sum the y values per x (100% stacking
		/// gives 0..1); logarithmic axes skip values that are not positive.
		/// </summary>
		public void Analyse(IList<ISeries> seriesList, bool rotated, Stacking stacking, List<double> xvals, bool logX, bool logY)
		{
			InitGroupData(seriesList);
			var xs = new SortedSet<double>();
			var posSums = new Dictionary<double, double>();
			var negSums = new Dictionary<double, double>();
			var absSums = new Dictionary<double, double>();
			bool stacked = stacking != Stacking.None;

			foreach (var s in seriesList)
			{
				if (s.Visibility == SeriesVisibility.Hidden || s.Visibility == SeriesVisibility.Legend)
				{
					continue;
				}
				var ys = s.GetValues(0);
				if (ys == null)
				{
					continue;
				}
				// series on an axis of their own don't widen the main axes
				bool ownAxis = (s.AxisX != null && s.Chart != null && s.AxisX != s.Chart.AxisX) ||
					(s.AxisY != null && s.Chart != null && s.AxisY != s.Chart.AxisY);
				var sx = s.GetValues(1);
				if (_typeX == null)
				{
					_typeX = sx != null ? s.GetDataType(1) : (xvals != null ? (DataType?)null : DataType.Number);
				}
				if (_typeY == null)
				{
					_typeY = s.GetDataType(0);
				}
				NPts += ys.Length;
				if (ownAxis)
				{
					continue;
				}
				for (int i = 0; i < ys.Length; i++)
				{
					double x = sx != null ? (i < sx.Length ? sx[i] : double.NaN) : (xvals != null && i < xvals.Count ? xvals[i] : i);
					double y = ys[i];
					if (!DataUtils.IsValid(x) || (logX && x <= 0))
					{
						continue;
					}
					xs.Add(x);
					if (!DataUtils.IsValid(y) || (logY && y <= 0))
					{
						continue;
					}
					if (stacked)
					{
						var sums = y >= 0 ? posSums : negSums;
						double v;
						sums.TryGetValue(x, out v);
						sums[x] = v + y;
						absSums.TryGetValue(x, out v);
						absSums[x] = v + Math.Abs(y);
					}
					else
					{
						UpdateY(y);
					}
				}
			}

			if (stacked)
			{
				foreach (var kv in posSums.Concat(negSums))
				{
					double v = kv.Value;
					if (stacking == Stacking.Stacked100pc)
					{
						double abs = absSums[kv.Key];
						v = abs != 0 ? v / abs : 0;
					}
					UpdateY(v);
				}
				if (posSums.Count + negSums.Count > 0)
				{
					UpdateY(0);
				}
			}

			_xvals = xs.ToList();
			if (_xvals.Count > 0)
			{
				_minX = _xvals[0];
				_maxX = _xvals[_xvals.Count - 1];
			}
			for (int i = 1; i < _xvals.Count; i++)
			{
				double d = _xvals[i] - _xvals[i - 1];
				if (double.IsNaN(_deltaX) || d < _deltaX)
				{
					_deltaX = d;
				}
			}
		}

		void UpdateY(double y)
		{
			if (double.IsNaN(_minY) || y < _minY) _minY = y;
			if (double.IsNaN(_maxY) || y > _maxY) _maxY = y;
		}
	}
}
