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
