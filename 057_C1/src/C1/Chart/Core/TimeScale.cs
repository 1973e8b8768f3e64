using System;

namespace C1.Chart
{
	/// <summary>
	/// A range of dates (kept as OLE automation dates, like the axis values).
	/// </summary>
	public class TimeRange : IRange
	{
		public TimeRange(string name, DateTime min, DateTime max)
		{
			Name = name;
			Min = DataUtils.ToOADate(min);
			Max = DataUtils.ToOADate(max);
		}

		public string Name { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
	}

	/// <summary>
	/// Steps and formats of date axes: a step of a whole calendar unit for a wanted spacing, the label
	/// format that suits a span of dates, and limits rounded to the step.
	/// </summary>
	internal static class TimeScale
	{
		// steps to choose from, in days
		static readonly double[] _steps =
		{
			1.0 / 86400, 2.0 / 86400, 5.0 / 86400, 10.0 / 86400, 15.0 / 86400, 30.0 / 86400,
			1.0 / 1440, 2.0 / 1440, 5.0 / 1440, 10.0 / 1440, 15.0 / 1440, 30.0 / 1440,
			1.0 / 24, 2.0 / 24, 3.0 / 24, 6.0 / 24, 12.0 / 24,
			1, 2, 7, 14, 30.4375, 91.3125, 182.625, 365.25, 730.5, 1826.25, 3652.5, 18262.5, 36525,
		};

		/// <summary>
		/// The label format for dates between min and max (OLE automation dates).
		/// </summary>
		public static string SelectFormat(double max, double min)
		{
			double days = Math.Abs(max - min);
			if (days > 365 * 2) return "yyyy";
			if (days > 60) return "MMM yyyy";
			if (days > 2) return "MMM dd";
			if (days > 1.0 / 24 * 2) return "dd HH:mm";
			if (days > 1.0 / 1440 * 2) return "HH:mm";
			return "HH:mm:ss";
		}

		/// <summary>
		/// The smallest step of the list that is not below the wanted spacing.
		/// </summary>
		public static TimeSpan SelectDifference(TimeSpan diff, string format)
		{
			double days = diff.TotalDays;
			foreach (var step in _steps)
			{
				if (step >= days)
				{
					return TimeSpan.FromDays(step);
				}
			}
			return TimeSpan.FromDays(Math.Ceiling(days / 36525) * 36525);
		}

		/// <summary>
		/// The value rounded down (or up) to a whole multiple of a step of at least a day; NaN for shorter
		/// steps, where the value stays as it is.
		/// </summary>
		public static double CheckMinimalLimit(double value, double stepDays, bool up)
		{
			if (!(stepDays >= 1) || !DataUtils.IsValid(value))
			{
				return double.NaN;
			}
			var date = DataUtils.FromOADate(value);
			DateTime r;
			if (stepDays >= 365)
			{
				r = new DateTime(date.Year, 1, 1);
				if (up && r < date) r = r.AddYears(1);
			}
			else if (stepDays >= 28)
			{
				r = new DateTime(date.Year, date.Month, 1);
				if (up && r < date) r = r.AddMonths(1);
			}
			else
			{
				r = date.Date;
				if (up && r < date) r = r.AddDays(1);
			}
			return DataUtils.ToOADate(r);
		}
	}
}
