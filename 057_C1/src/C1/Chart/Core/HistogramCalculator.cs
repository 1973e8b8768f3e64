using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart
{
	/// <summary>
	/// A series that shows the distribution of its values (histograms).
	/// </summary>
	public interface IDistributionSeries
	{
	}

	/// <summary>
	/// Sorts values into bins of equal width. Values holds the bin centers, Labels the number of values
	/// in each bin and CumulativeLabels the running totals. Without a set width, the width makes about
	/// the square root of the number of values bins (Sturges' rule for small sets).
	/// </summary>
	public class HistogramCalculator : INotifyPropertyChanged
	{
		bool _cumulative;
		double _intervalWidth = double.NaN;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Gets or sets whether the running totals are shown.</summary>
		public bool Cumulative
		{
			get { return _cumulative; }
			set
			{
				if (_cumulative != value)
				{
					_cumulative = value;
					OnPropertyChanged("Cumulative");
				}
			}
		}

		/// <summary>Gets or sets the width of a bin (NaN or not positive for automatic).</summary>
		public double IntervalWidth
		{
			get { return _intervalWidth; }
			set
			{
				if (!_intervalWidth.Equals(value))
				{
					_intervalWidth = value;
					Reset();
					OnPropertyChanged("IntervalWidth");
				}
			}
		}

		/// <summary>The bin centers.</summary>
		public double[] Values { get; private set; }

		/// <summary>The number of values in each bin.</summary>
		public double[] Labels { get; private set; }

		/// <summary>The running totals of the bins.</summary>
		public double[] CumulativeLabels { get; private set; }

		/// <summary>
		/// Bins the data (once; Reset makes the next call bin again).
		/// </summary>
		public void Calculate(double[] data, double[] values, ChartType? chartType, object labels)
		{
			if (Values != null)
			{
				return;
			}
			var valid = (data ?? new double[0]).Where(v => DataUtils.IsValid(v)).OrderBy(v => v).ToList();
			if (valid.Count == 0)
			{
				Values = Labels = CumulativeLabels = new double[0];
				return;
			}
			double min = valid[0], max = valid[valid.Count - 1];
			double width = _intervalWidth > 0 ? _intervalWidth : (max > min ? (max - min) / Math.Max(1, Math.Ceiling(Math.Log(valid.Count, 2) + 1)) : 1);
			int n = Math.Max(1, (int)Math.Floor((max - min) / width) + 1);
			var counts = new double[n];
			foreach (var v in valid)
			{
				counts[Math.Min(n - 1, (int)Math.Floor((v - min) / width))]++;
			}
			Values = Enumerable.Range(0, n).Select(i => min + (i + 0.5) * width).ToArray();
			Labels = counts;
			double sum = 0;
			CumulativeLabels = counts.Select(c => sum += c).ToArray();
		}

		/// <summary>
		/// Drops the bins, so the data is binned again.
		/// </summary>
		public void Reset()
		{
			Values = Labels = CumulativeLabels = null;
		}

		void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}

namespace C1.Chart
{
	/// <summary>
	/// How the bins of a ranged histogram are chosen.
	/// </summary>
	public enum HistogramBinning
	{
		Automatic,
		NumberOfBins,
		BinWidth,
	}

	/// <summary>
	/// A ranged histogram series: the names of its bins.
	/// </summary>
	public interface IRangedHistogramSeries
	{
		string[] GetXLabels();
	}

	/// <summary>
	/// Bins of a ranged histogram, placed at 0, 1, 2, ... Category data (with x labels) makes one bin per
	/// category holding the sum of its values; numeric data is counted into ranges chosen by BinMode,
	/// with optional underflow and overflow bins for the values below and above given limits. Labels
	/// holds the bin heights, Values the bin positions, GetXLabels the bin names.
	/// </summary>
	public class RangedHistogramCalculator : INotifyPropertyChanged
	{
		HistogramBinning _binMode;
		double _intervalWidth = double.NaN, _overflowBin = double.NaN, _underflowBin = double.NaN;
		int _numberOfBins = 10;
		bool _showOverflowBin, _showUnderflowBin, _sortDescending;
		string[] _names;

		public event PropertyChangedEventHandler PropertyChanged;

		public HistogramBinning BinMode { get { return _binMode; } set { Set(ref _binMode, value, "BinMode"); } }
		public double IntervalWidth { get { return _intervalWidth; } set { Set(ref _intervalWidth, value, "IntervalWidth"); } }
		public double OverflowBin { get { return _overflowBin; } set { Set(ref _overflowBin, value, "OverflowBin"); } }
		public double UnderflowBin { get { return _underflowBin; } set { Set(ref _underflowBin, value, "UnderflowBin"); } }
		public int NumberOfBins { get { return _numberOfBins; } set { Set(ref _numberOfBins, value, "NumberOfBins"); } }
		public bool ShowOverflowBin { get { return _showOverflowBin; } set { Set(ref _showOverflowBin, value, "ShowOverflowBin"); } }
		public bool ShowUnderflowBin { get { return _showUnderflowBin; } set { Set(ref _showUnderflowBin, value, "ShowUnderflowBin"); } }
		public bool SortDescending { get { return _sortDescending; } set { Set(ref _sortDescending, value, "SortDescending"); } }

		/// <summary>The bin heights.</summary>
		public double[] Labels { get; private set; }

		/// <summary>The bin positions.</summary>
		public double[] Values { get; private set; }

		public string[] GetXLabels()
		{
			return _names;
		}

		/// <summary>
		/// Makes the bins: per category when x labels are given (values summed), else by ranges of the
		/// values (or of the labels when there are no values).
		/// </summary>
		public void Calculate(double[] labels, double[] values, ChartType? chartType, List<string> xLabels)
		{
			var bins = new List<KeyValuePair<string, double>>();
			if (xLabels != null)
			{
				var sums = new Dictionary<string, double>();
				var order = new List<string>();
				for (int i = 0; i < xLabels.Count; i++)
				{
					double v = values != null && i < values.Length && DataUtils.IsValid(values[i]) ? values[i] : 0;
					if (!sums.ContainsKey(xLabels[i]))
					{
						sums[xLabels[i]] = 0;
						order.Add(xLabels[i]);
					}
					sums[xLabels[i]] += v;
				}
				bins.AddRange(order.Select(k => new KeyValuePair<string, double>(k, sums[k])));
			}
			else
			{
				var data = (values ?? labels ?? new double[0]).Where(v => DataUtils.IsValid(v)).ToList();
				bool under = _showUnderflowBin && DataUtils.IsValid(_underflowBin);
				bool over = _showOverflowBin && DataUtils.IsValid(_overflowBin);
				var inside = data.Where(v => (!under || v >= _underflowBin) && (!over || v <= _overflowBin)).OrderBy(v => v).ToList();
				if (under)
					bins.Add(new KeyValuePair<string, double>("<" + _underflowBin, data.Count(v => v < _underflowBin)));
				if (inside.Count > 0)
				{
					double min = inside[0], max = inside[inside.Count - 1];
					int n;
					double width;
					if (_binMode == HistogramBinning.BinWidth && _intervalWidth > 0)
					{
						width = _intervalWidth;
						n = Math.Max(1, (int)Math.Floor((max - min) / width) + 1);
					}
					else
					{
						n = _binMode == HistogramBinning.NumberOfBins && _numberOfBins > 0 ? _numberOfBins : Math.Max(1, (int)Math.Ceiling(Math.Sqrt(inside.Count)));
						width = max > min ? (max - min) / n : 1;
					}
					var counts = new double[n];
					foreach (var v in inside)
						counts[Math.Min(n - 1, (int)Math.Floor((v - min) / width))]++;
					for (int i = 0; i < n; i++)
						bins.Add(new KeyValuePair<string, double>("[" + (min + i * width) + ", " + (min + (i + 1) * width) + (i == n - 1 ? "]" : ")"), counts[i]));
				}
				if (over)
					bins.Add(new KeyValuePair<string, double>(">" + _overflowBin, data.Count(v => v > _overflowBin)));
			}
			if (_sortDescending)
			{
				bins = bins.OrderByDescending(b => b.Value).ToList();
			}
			_names = bins.Select(b => b.Key).ToArray();
			Labels = bins.Select(b => b.Value).ToArray();
			Values = Enumerable.Range(0, bins.Count).Select(i => (double)i).ToArray();
		}

		/// <summary>
		/// Drops the bins.
		/// </summary>
		public void Reset()
		{
			Labels = Values = null;
			_names = null;
		}

		void Set<T>(ref T field, T value, string name)
		{
			if (!Equals(field, value))
			{
				field = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
