using System;
using C1.Win.C1ChartBase;

/// <summary>
/// Date and number helpers for axis annotation. Dates are OLE automation dates, counted in days.
/// </summary>
internal class AnnotationFormatter
{
	private const double Second = 1.0 / 86400.0;
	private const double Minute = 1.0 / 1440.0;
	private const double Hour = 1.0 / 24.0;

	/// <summary>
	/// Picks a date format that shows the span between min and max without repeating labels.
	/// </summary>
	public static string GetDateFormat(double max, double min)
	{
		double span = Math.Abs(max - min);
		if (span < 10 * Minute)
			return "HH:mm:ss";
		if (span < 2)
			return "HH:mm";
		if (span < 90)
			return "dd MMM";
		if (span < 3 * 365)
			return "MMM yy";
		return "yyyy";
	}

	/// <summary>
	/// Returns the smallest date step, in days, that the format can tell apart; for a positive
	/// span the step grows until the span holds about ten of them.
	/// </summary>
	public static double GetDateStep(double span, AnnotationFormatEnum format, string formatString)
	{
		string f = formatString;
		if (f == null || f.Length == 0)
			f = StandardFormat(format);
		double unit;
		if (f.Length == 1)
			unit = "TFGRsuU".IndexOf(f[0]) >= 0 ? Second : "tfg".IndexOf(f[0]) >= 0 ? Minute : f[0] == 'Y' || f[0] == 'y' ? 30 : 1;
		else if (f.IndexOf('s') >= 0)
			unit = Second;
		else if (f.IndexOf('m') >= 0)
			unit = Minute;
		else if (f.IndexOf('h') >= 0 || f.IndexOf('H') >= 0)
			unit = Hour;
		else if (f.IndexOf('d') >= 0)
			unit = 1;
		else if (f.IndexOf('M') >= 0)
			unit = 30;
		else
			unit = 365;
		if (span > 0)
		{
			double[] steps = { Second, 5 * Second, 15 * Second, Minute, 5 * Minute, 15 * Minute, Hour, 6 * Hour, 1, 7, 30, 91, 365 };
			foreach (double s in steps)
				if (s >= unit && span / s <= 10)
					return s;
			return Math.Max(unit, 365 * Math.Ceiling(span / 3650));
		}
		return unit;
	}

	private static string StandardFormat(AnnotationFormatEnum format)
	{
		switch (format)
		{
			case AnnotationFormatEnum.DateShort: return "d";
			case AnnotationFormatEnum.DateLong: return "D";
			case AnnotationFormatEnum.DateFullShortTime: return "f";
			case AnnotationFormatEnum.DateFull: return "F";
			case AnnotationFormatEnum.DateGeneralShortTime: return "g";
			case AnnotationFormatEnum.DateGeneral: return "G";
			case AnnotationFormatEnum.DateMonth: return "M";
			case AnnotationFormatEnum.DateRFC1123: return "R";
			case AnnotationFormatEnum.DateSortable: return "s";
			case AnnotationFormatEnum.DateShortTime: return "t";
			case AnnotationFormatEnum.DateLongTime: return "T";
			case AnnotationFormatEnum.DateUniversalSortable: return "u";
			case AnnotationFormatEnum.DateUniversal: return "U";
			case AnnotationFormatEnum.DateYear: return "Y";
			default: return "G";
		}
	}

	/// <summary>
	/// Rounds a date to a multiple of the precision, up or down.
	/// </summary>
	public static double RoundDate(double value, double precision, bool up)
	{
		if (precision <= 0)
			return value;
		double n = value / precision;
		return (up ? Math.Ceiling(n) : Math.Floor(n)) * precision;
	}

	/// <summary>
	/// Rounds a tick value to one digit below the step, which removes the error that adding
	/// steps builds up; awayFromZero picks the rounding of midpoints.
	/// </summary>
	public static double MyRoundOff(double value, double step, bool awayFromZero)
	{
		if (step <= 0 || double.IsNaN(step) || double.IsInfinity(step))
			return value;
		int decimals = Math.Min(15, Math.Max(0, 1 - (int)Math.Floor(Math.Log10(step))));
		return Math.Round(value, decimals, awayFromZero ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
	}
}
