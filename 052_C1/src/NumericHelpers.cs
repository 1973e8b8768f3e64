/*
 * Static helpers for charting and drawing: choosing round axis steps and tick positions on linear
 * and logarithmic scales, snapping values to powers of ten, turning number arrays into text and
 * back, point and segment geometry, Cohen–Sutherland line clipping, arc polygons, GDI+ gradient
 * brushes and rounded rectangles, and keeping Windows Forms popups on screen. Each float overload
 * widens to double, calls the double version and narrows the result. CeilingToStep and FloorToStep
 * pass their results through RoundToSignificantDigits, and every GetTickValues overload ends in
 * ComputeTickValues. The only state shared between calls is the pair of angle factors that
 * GetArcPoints reads.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;

internal class NumericHelpers
{
	/// <summary>
	/// Multiplier of pi/180. Together with RadiansToDegrees (180/pi) it converts angles in
	/// GetArcPoints, so 90 degrees becomes about 1.5708 radians.
	/// </summary>
	public static double DegreesToRadians = 0.017453292519943295;

	public static double RadiansToDegrees = 57.29577951308232;

	/// <summary>
	/// Integer division truncates toward zero, so Divide(-3, 2) is -1. A divisor of 0 throws
	/// DivideByZeroException.
	/// </summary>
	public static int Divide(int dividend, int divisor)
	{
		return dividend / divisor;
	}

	/// <summary>
	/// An arithmetic shift keeps the sign and rounds toward negative infinity. ShiftRightOne(-3) is
	/// -2, while Divide(-3, 2) is -1, so the two differ for negative odd values.
	/// </summary>
	public static int ShiftRightOne(int value)
	{
		return value >> 1;
	}

	public static int FloatToInt(float value)
	{
		return (int)value;
	}

	/// <summary>
	/// The cast drops the fraction toward zero: 2.9 gives 2 and -2.9 gives -2. The arc and log-tick
	/// code uses it for every angle and coordinate.
	/// </summary>
	public static int DoubleToInt(double value)
	{
		return (int)value;
	}

	public static int BitwiseAnd(int left, int right)
	{
		return left & right;
	}

	public static int BitwiseOr(int left, int right)
	{
		return left | right;
	}

	/// <summary>
	/// Uses Floor for non-negative values and Ceiling for negative ones, so -2.5 becomes -2. NaN
	/// fails the less-than test and comes back from Floor as NaN.
	/// </summary>
	public static double TruncateTowardZero(double value)
	{
		if (!(value < 0.0))
		{
			return Math.Floor(value);
		}
		return Math.Ceiling(value);
	}

	/// <summary>
	/// Mirror of TruncateTowardZero: 2.1 becomes 3 and -2.1 becomes -3, so the result is never
	/// smaller in magnitude than the input.
	/// </summary>
	public static double RoundAwayFromZero(double value)
	{
		if (!(value < 0.0))
		{
			return Math.Ceiling(value);
		}
		return Math.Floor(value);
	}

	public static int GetOrderOfMagnitude(float value)
	{
		return GetOrderOfMagnitude((double)value);
	}

	public static int GetOrderOfMagnitude(double value)
	{
		// Zero, negative and NaN inputs return 0 here, so Log10 never produces negative infinity
		// or NaN for the int cast below.
		if (value <= 0.0 || double.IsNaN(value))
		{
			return 0;
		}
		int exponent = (int)TruncateTowardZero(Math.Log10(value));
		if (value / Math.Pow(10.0, exponent) < 3.0)
		{
			exponent = -exponent + 1;
		}
		return exponent;
	}

	/// <summary>
	/// Keeps the given number of significant digits. It scales the absolute value so that those
	/// digits sit left of the decimal point, rounds, and scales back. Example with 1234.5678 and 3
	/// digits: Log10 is 3.09, floored to 3, so shift is 3 - 1 - 3 = -1. Math.Round(123.45678) is
	/// 123, and times 10 that gives 1230. Zero and NaN come back as they are, and the sign is put
	/// back after rounding.
	/// </summary>
	private static double RoundToSignificantDigits(double value, int digits)
	{
		double original = value;
		if (value == 0.0 || double.IsNaN(value))
		{
			return value;
		}
		bool negative = value < 0.0;
		if (value < 0.0)
		{
			value = 0.0 - value;
		}
		double magnitude = Math.Log10(value);
		// Positive logs are floored and the rest are ceiled, so the magnitude is truncated toward
		// zero. For 0.05, Log10 is -1.3, which becomes -1.
		magnitude = ((!(magnitude > 0.0)) ? Math.Ceiling(magnitude) : Math.Floor(magnitude));
		int shift = digits - 1 - (int)magnitude;
		value = Math.Round(value * Math.Pow(10.0, shift)) * Math.Pow(10.0, -shift);
		if (negative)
		{
			value = 0.0 - value;
		}
		// If scaling with Math.Pow overflowed to infinity or produced NaN, the unrounded input is
		// returned instead.
		if (!double.IsInfinity(value) && !double.IsNaN(value))
		{
			return value;
		}
		return original;
	}

	public static float CeilingToStep(int exponent, float value)
	{
		return (float)CeilingToStep(exponent, (double)value);
	}

	/// <summary>
	/// Rounds value up to the next multiple of 10^exponent. Example with exponent -1 and 0.25: the
	/// step is 0.1 and Ceiling(2.5) is 3. In binary floating point 3 * 0.1 is 0.30000000000000004,
	/// and the 14-digit rounding brings it back to 0.3. Exact multiples stay unchanged.
	/// </summary>
	public static double CeilingToStep(int exponent, double value)
	{
		double step = Math.Pow(10.0, exponent);
		return RoundToSignificantDigits(Math.Ceiling(value / step) * step, 14);
	}

	public static float FloorToStep(int exponent, float value)
	{
		return (float)FloorToStep(exponent, (double)value);
	}

	/// <summary>
	/// Rounds down to a multiple of 10^exponent. With exponent 1, 37 gives Floor(3.7) * 10 = 30,
	/// and -37 gives -40 because Floor moves toward negative infinity.
	/// </summary>
	public static double FloorToStep(int exponent, double value)
	{
		double step = Math.Pow(10.0, exponent);
		return RoundToSignificantDigits(Math.Floor(value / step) * step, 14);
	}

	/// <summary>
	/// Returns the larger of decimals and the number of digits after the decimal separator in five
	/// probe values. Each probe is formatted with format under the current culture. Example with
	/// decimals 0, min 0, max 1, step 0.25 and a null format: 0.25 and 0.75 each show two decimals,
	/// so the result is 2. A null format is treated as empty, which means the general format.
	/// </summary>
	public static int GetMaxDecimalPlaces(int decimals, double min, double max, double step, string format)
	{
		if (format == null)
		{
			format = "";
		}
		// The first and last interior ticks are probed as well as the bounds and the step, because
		// min + step can need more decimals than min or max alone.
		double[] array = new double[5] { min, max, min + step, max - step, step };
		foreach (double value in array)
		{
			try
			{
				string text = value.ToString(format);
				// Text with an E in either case is in exponent notation, where counting characters
				// after the separator gives no decimal count, so that value is skipped.
				if (text.IndexOf("E", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					continue;
				}
				NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
				// Signs and group separators are removed first, and digits are then counted from
				// the separator to the end of the text, so 1,234.50 yields 2. An exception while
				// formatting a value is swallowed, and that value is ignored.
				text = value.ToString(format).Replace(numberFormat.NegativeSign, "").Replace(numberFormat.PositiveSign, "")
					.Replace(numberFormat.NumberGroupSeparator, "");
				int decimalIndex = text.IndexOf(numberFormat.NumberDecimalSeparator);
				if (decimalIndex >= 0)
				{
					decimalIndex = text.Length - decimalIndex - 1;
					if (decimals < decimalIndex)
					{
						decimals = decimalIndex;
					}
				}
			}
			catch
			{
			}
		}
		return decimals;
	}

	public static float GetNiceStep(float value, int exponent, bool rounded)
	{
		return (float)GetNiceStep((double)value, exponent, rounded);
	}

	/// <summary>
	/// Rounds the magnitude of value to 1, 2, 5 or 10 times 10^exponent. The sign is dropped, and
	/// zero is returned unchanged. When rounded is true the nearest choice is taken, with midpoints
	/// at 1.5, 3 and 7. Otherwise the smallest choice that is not below the value is taken. Example
	/// with exponent 2: 250 scales to 2.5 and gives 200 when rounded, 500 when not. 340 scales to
	/// 3.4 and gives 500 either way.
	/// </summary>
	public static double GetNiceStep(double value, int exponent, bool rounded)
	{
		if (value == 0.0)
		{
			return value;
		}
		if (value < 0.0)
		{
			value = 0.0 - value;
		}
		double scaled = value / Math.Pow(10.0, exponent);
		double factor = 10.0;
		if (rounded)
		{
			if (scaled < 1.5)
			{
				factor = 1.0;
			}
			else if (scaled < 3.0)
			{
				factor = 2.0;
			}
			else if (scaled < 7.0)
			{
				factor = 5.0;
			}
		}
		else if (scaled <= 1.0)
		{
			factor = 1.0;
		}
		else if (scaled <= 2.0)
		{
			factor = 2.0;
		}
		else if (scaled <= 5.0)
		{
			factor = 5.0;
		}
		return factor * Math.Pow(10.0, exponent);
	}

	public static float GetNiceNumber(float value)
	{
		return (float)GetNiceNumber((double)value);
	}

	/// <summary>
	/// Works like GetNiceStep without rounding, but takes the exponent from the value itself,
	/// truncated toward zero. For example, 37 has exponent 1, scales to 3.7 and becomes 50. For
	/// 0.03, Log10 is -1.52, so the exponent is -1; it scales to 0.3 and becomes 0.1. Negative
	/// inputs give positive results.
	/// </summary>
	public static double GetNiceNumber(double value)
	{
		if (value == 0.0)
		{
			return value;
		}
		if (value < 0.0)
		{
			value = 0.0 - value;
		}
		int exponent = (int)TruncateTowardZero(Math.Log10(value));
		double scaled = value / Math.Pow(10.0, exponent);
		double factor = 10.0;
		if (scaled <= 1.0)
		{
			factor = 1.0;
		}
		else if (scaled <= 2.0)
		{
			factor = 2.0;
		}
		else if (scaled <= 5.0)
		{
			factor = 5.0;
		}
		return factor * Math.Pow(10.0, exponent);
	}

	public static float[] GetTickValues(float max, float min, float step, int decimals)
	{
		double[] values = GetTickValues((double)max, (double)min, (double)step, decimals);
		// A double[] cannot be cast to float[], so each element is narrowed separately.
		float[] result = (float[])Array.CreateInstance(typeof(float), values.Length);
		for (int i = 0; i < values.Length; i++)
		{
			result[i] = (float)values[i];
		}
		return result;
	}

	public static double[] GetTickValues(double max, double min, double step, int decimals)
	{
		return GetTickValues(max, min, step, decimals, true);
	}

	public static double[] GetTickValues(double max, double min, double step, int decimals, bool round)
	{
		return ComputeTickValues(max, min, step, decimals, round, false);
	}

	/// <summary>
	/// Builds evenly spaced ticks from min toward max. When round is true, min is first moved to a
	/// multiple of step. Unless exactBounds is true, the count is then trimmed so that no tick
	/// falls below that min or above max. Example with min 0.3, max 2.1, step 0.5, decimals 1 and
	/// round on: min becomes 0.5, indices run from 1 to 4, and the ticks are 0.5, 1.0, 1.5 and 2.0.
	/// Exceptions are swallowed; the result is null if the array was not yet created.
	/// </summary>
	public static double[] ComputeTickValues(double max, double min, double step, int decimals, bool round, bool exactBounds)
	{
		double[] ticks = null;
		double originalMin = min;
		try
		{
			// The index arithmetic below divides by step, so a zero step returns just the two
			// bounds, max first.
			if (step == 0.0)
			{
				ticks = new double[2] { max, min };
				return ticks;
			}
			// decimals + 1 is passed to Math.Round, which accepts 0 to 15 fractional digits, so
			// decimals is held between -1 and 14.
			if (decimals + 1 < 0)
			{
				decimals = -1;
			}
			else if (decimals + 1 > 15)
			{
				decimals = 14;
			}
			long firstIndex;
			int count;
			if (round)
			{
				// Rounding the index away from zero puts the first tick at or above a positive
				// min: 0.3 / 0.5 = 0.6 becomes 1, giving 0.5. For min above 1e-5 the product is
				// rounded; otherwise the index is rounded and then multiplied. The new start is
				// used only while it stays below max.
				double start = RoundAwayFromZero(min / step);
				start = ((!(min > 1E-05)) ? (Math.Round(start, decimals + 1) * step) : Math.Round(start * step, decimals + 1));
				if (start < max)
				{
					min = start;
				}
			}
			// Indices are rounded to 5 decimals before the cast, so a quotient such as 4.9999999
			// from floating division counts as 5. The cast then truncates, so 2.1 / 0.5 = 4.2
			// gives index 4.
			long lastIndex = (long)Math.Round(max / step, 5);
			firstIndex = (long)Math.Round(min / step, 5);
			count = (int)(lastIndex - firstIndex + 1);
			// If the first index lies below min, one tick is dropped and min moves up a step. If
			// the last tick would pass max, the count shrinks by one.
			if (count > 1 && !exactBounds)
			{
				if (firstIndex * step < min)
				{
					count--;
					min += step;
				}
				if (min + (double)(count - 1) * step > max)
				{
					count--;
				}
			}
			// When nothing is left, for example min 5, max 1 and step 1 giving a count of -3, the
			// original min and max become the only two ticks, with step set to their distance.
			if (count < 1)
			{
				count = 2;
				min = originalMin;
				step = max - min;
			}
			ticks = (double[])Array.CreateInstance(typeof(double), count);
			for (int i = 0; i < count; i++)
			{
				// Each tick is computed as min plus i steps rather than by repeated addition, so
				// error does not build up. The round branch trims it to decimals + 1 digits, using
				// the same 1e-5 split as the start.
				if (round)
				{
					if (min > 1E-05)
					{
						ticks[i] = Math.Round(min + (double)i * step, decimals + 1);
					}
					else
					{
						ticks[i] = Math.Round((min + (double)i * step) / step, decimals + 1) * step;
					}
				}
				else if (exactBounds && step <= 1.0)
				{
					ticks[i] = AnnoFormatHelper.h(min + (double)i * step, step, false);
				}
				else
				{
					ticks[i] = min + (double)i * step;
				}
			}
		}
		catch
		{
		}
		return ticks;
	}

	/// <summary>
	/// Returns the integer powers of logBase that lie inside [min, max], lowest first. Example with
	/// base 10, min 3 and max 2000: exponents run from Ceiling(0.48) = 1 to Floor(3.30) = 3, giving
	/// 10, 100 and 1000. A range with no power inside gives an empty array. When min is above max
	/// the count is negative, array creation throws, and the initial { max, min } pair is returned.
	/// </summary>
	public static double[] GetLogTicks(double max, double min, double logBase)
	{
		double[] ticks = new double[2] { max, min };
		try
		{
			// Bases of 1 or below, which Math.Log cannot use, switch to natural logarithms and
			// Math.Exp, as does base e itself.
			bool natural = logBase <= 1.0 || logBase == Math.E;
			int first = (int)Math.Ceiling(natural ? Math.Log(min) : Math.Log(min, logBase));
			int last = (int)Math.Floor(natural ? Math.Log(max) : Math.Log(max, logBase));
			int count = last - first + 1;
			ticks = (double[])Array.CreateInstance(typeof(double), count);
			for (int i = first; i <= last; i++)
			{
				ticks[i - first] = (natural ? Math.Exp(i) : Math.Pow(logBase, i));
			}
		}
		catch
		{
		}
		return ticks;
	}

	/// <summary>
	/// True when value is factor raised to a positive whole power. For example, 100 and 10 divide
	/// down to 10 and then 1, so the result is true. 50 and 10 pass the remainder test but divide
	/// to 5 and then 0.5, so the result is false.
	/// </summary>
	private static bool IsPowerOf(double value, double factor)
	{
		if (value % factor == 0.0)
		{
			double quotient = value / factor;
			for (; quotient > 1.0; quotient /= factor)
			{
			}
			return quotient == 1.0;
		}
		return false;
	}

	/// <summary>
	/// Builds logarithmic ticks over the whole decades around [min, max]. For whole-number bases it
	/// adds minor ticks at decade * (1 + k * minorStep) and keeps those inside [min, max]. Example
	/// with base 10, minorStep 1, min 1 and max 1000: powers run 0 to 3, each decade gives 1 to 9
	/// times itself, and filtering leaves 28 values ending at 1000. Exceptions are swallowed, which
	/// leaves null unless an array was already assigned.
	/// </summary>
	public static double[] GetLogTickValues(double max, double min, double minorStep, double logBase)
	{
		double[] ticks = null;
		try
		{
			// Floor and Ceiling widen the exponent range here, so the powers just outside the
			// range are included: min 2 and max 10 give e^0 through e^3.
			if (logBase <= 1.0 || logBase == Math.E)
			{
				int first = DoubleToInt(Math.Floor(Math.Log(min)));
				int last = DoubleToInt(Math.Ceiling(Math.Log(max)));
				int count = last - first + 1;
				ticks = (double[])Array.CreateInstance(typeof(double), count);
				for (int i = 0; i < count; i++)
				{
					ticks[i] = Math.Exp(first + i);
				}
				return ticks;
			}
			int firstPower = DoubleToInt(Math.Floor(Math.Log(min, logBase)));
			int lastPower = DoubleToInt(Math.Ceiling(Math.Log(max, logBase)));
			// A fractional base gets only its plain powers, with no minor ticks.
			if (logBase != Math.Round(logBase))
			{
				int powerCount = lastPower - firstPower + 1;
				ticks = (double[])Array.CreateInstance(typeof(double), powerCount);
				for (int j = 0; j < powerCount; j++)
				{
					ticks[j] = Math.Pow(logBase, firstPower + j);
				}
				return ticks;
			}
			// Estimates how many minor ticks the decades need. Above 128, minorStep is widened to
			// a tenth of the base for powers of 10, a fifth for powers of 5, and a sixteenth
			// otherwise. If the estimate is still too high, it becomes the whole base. Example:
			// base 10, minorStep 0.1 and powers 0 to 3 give 4 * 10 / 0.1 = 400, so minorStep
			// becomes 1 and the estimate drops to 40.
			int capacity = DoubleToInt((lastPower - firstPower + 1) * logBase / minorStep);
			if (capacity > 128)
			{
				if (IsPowerOf(logBase, 10.0))
				{
					minorStep = logBase / 10.0;
				}
				else if (IsPowerOf(logBase, 5.0))
				{
					minorStep = logBase / 5.0;
				}
				else
				{
					minorStep = logBase / 16.0;
				}
				capacity = DoubleToInt((lastPower - firstPower + 1) * logBase / minorStep);
				if (capacity > 128)
				{
					minorStep = logBase;
				}
			}
			double[] buffer = (double[])Array.CreateInstance(typeof(double), capacity);
			int found = 0;
			// A step larger than the base is cut to the base. A zero or negative step returns
			// null, because with it the inner loop below would never end.
			if (minorStep > logBase)
			{
				minorStep = logBase;
			}
			if (minorStep <= 0.0)
			{
				return null;
			}
			for (int power = firstPower; power <= lastPower; power++)
			{
				double decade = ((logBase < 2.0) ? Math.Exp(power) : Math.Pow(logBase, power));
				int stepIndex = 0;
				// Within a decade the multiplier 1 + k * minorStep stays below logBase, so the
				// next decade's first value is not produced twice. With base 10 and step 1, k runs
				// 0 to 8.
				while ((double)stepIndex * minorStep < logBase - 1.0)
				{
					double value = decade * (1.0 + (double)stepIndex * minorStep);
					if (value >= min && value <= max)
					{
						buffer[found] = value;
						found++;
					}
					stepIndex++;
				}
			}
			// The buffer was sized from the estimate, so only the found entries are copied into
			// the result, which has exactly that length.
			ticks = (double[])Array.CreateInstance(typeof(double), found);
			Array.Copy(buffer, ticks, found);
		}
		catch
		{
		}
		return ticks;
	}

	/// <summary>
	/// Grows target in place until it also covers other; other is left unchanged. The left edge is
	/// handled first, which keeps target.Right fixed while X moves, so the right-edge test still
	/// compares against the original edge. Example: target (10, 10, 5, 5) and other (0, 12, 3, 3)
	/// give (0, 10, 15, 5).
	/// </summary>
	public static void UnionInto(ref System.Drawing.RectangleF target, ref System.Drawing.RectangleF other)
	{
		if (other.X < target.X)
		{
			target.Width += target.X - other.X;
			target.X = other.X;
		}
		if (other.Right > target.Right)
		{
			target.Width += other.Right - target.Right;
		}
		if (other.Y < target.Y)
		{
			target.Height += target.Y - other.Y;
			target.Y = other.Y;
		}
		if (other.Bottom > target.Bottom)
		{
			target.Height += other.Bottom - target.Bottom;
		}
	}

	public static void UnionInto(ref Rectangle target, ref Rectangle other)
	{
		if (other.X < target.X)
		{
			target.Width += target.X - other.X;
			target.X = other.X;
		}
		if (other.Right > target.Right)
		{
			target.Width += other.Right - target.Right;
		}
		if (other.Y < target.Y)
		{
			target.Height += target.Y - other.Y;
			target.Y = other.Y;
		}
		if (other.Bottom > target.Bottom)
		{
			target.Height += other.Bottom - target.Bottom;
		}
	}

	public static string JoinValues(float[] values, char separator)
	{
		return JoinValues(values, separator, "r");
	}

	/// <summary>
	/// Formats each value with the invariant culture and format, with separator between values.
	/// Null or empty arrays give an empty string. The default "r" round-trip format lets
	/// SplitFloats read the text back to the same values whatever the current culture.
	/// </summary>
	public static string JoinValues(float[] values, char separator, string format)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (values != null && values.Length != 0)
		{
			int count = values.Length;
			stringBuilder.Append(values[0].ToString(format, CultureInfo.InvariantCulture));
			for (int i = 1; i < count; i++)
			{
				stringBuilder.Append(separator);
				stringBuilder.Append(values[i].ToString(format, CultureInfo.InvariantCulture));
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Parses each part of text, split on separator, with the invariant culture. Null or empty text
	/// returns null, not an empty array.
	/// </summary>
	public static float[] SplitFloats(string text, char separator)
	{
		float[] values = null;
		if (text != null && text.Length > 0)
		{
			string[] parts = text.Split(separator);
			int count = parts.Length;
			values = (float[])Array.CreateInstance(typeof(float), count);
			for (int i = 0; i < count; i++)
			{
				try
				{
					// A part that fails to parse throws here; the exception is caught, and that
					// slot stays 0, so the array keeps one entry per part.
					values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
				}
				catch
				{
				}
			}
		}
		return values;
	}

	public static string JoinValues(double[] values, char separator)
	{
		return JoinValues(values, separator, "r");
	}

	public static string JoinValues(double[] values, char separator, string format)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (values != null && values.Length != 0)
		{
			int count = values.Length;
			stringBuilder.Append(values[0].ToString(format, CultureInfo.InvariantCulture));
			for (int i = 1; i < count; i++)
			{
				stringBuilder.Append(separator);
				stringBuilder.Append(values[i].ToString(format, CultureInfo.InvariantCulture));
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Follows SplitFloats, but uses TryParse, which sets result to 0 on failure. Empty parts, such
	/// as the one after a trailing separator, therefore also become 0.
	/// </summary>
	public static double[] SplitDoubles(string text, char separator)
	{
		double[] values = null;
		if (text != null && text.Length > 0)
		{
			string[] parts = text.Split(separator);
			int count = parts.Length;
			values = (double[])Array.CreateInstance(typeof(double), count);
			for (int i = 0; i < count; i++)
			{
				double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var result);
				values[i] = result;
			}
		}
		return values;
	}

	/// <summary>
	/// Tests whether the point (x, y) lies on the same side of each edge from points[i] to points[i
	/// + 1] among the first count points. The edge from the last point back to the first is checked
	/// only if the first point is repeated at the end. Two or fewer points test one edge or none
	/// and return true.
	/// </summary>
	public static bool IsConvexPolygon(int count, System.Drawing.PointF[] points, float x, float y)
	{
		int sign = 0;
		for (int i = 0; i < count - 1; i++)
		{
			// Twice the signed area of the triangle points[i], (x, y), points[i + 1]; its sign
			// gives the side of the edge. A zero sign, which occurs when the point is on an edge's
			// line, differs from +1 and -1. It therefore makes the result false unless every value
			// is zero.
			float value = points[i].X * y + x * points[i + 1].Y + points[i + 1].X * points[i].Y - points[i + 1].X * y - x * points[i].Y - points[i].X * points[i + 1].Y;
			if (i == 0)
			{
				sign = Math.Sign(value);
			}
			else if (sign != Math.Sign(value))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Even-odd ray test. A horizontal ray runs from (x, y) toward positive x, and each edge it
	/// crosses flips inside. Fewer than three points give false.
	/// </summary>
	public static bool IsPointInPolygon(int count, System.Drawing.PointF[] points, float x, float y)
	{
		if (count < 3)
		{
			return false;
		}
		// A repeated closing point is removed only when there are more than four points. When it
		// stays, the zero-length edge it forms never passes the crossing test, so the result is
		// the same.
		if (count > 4 && points[0].X == points[count - 1].X && points[0].Y == points[count - 1].Y)
		{
			count--;
		}
		bool inside = false;
		int previous = count - 1;
		for (int i = 0; i < count; i++)
		{
			// The span test includes the lower end and excludes the upper one. A vertex shared by
			// two edges is therefore counted once, and horizontal edges are skipped, so the
			// division by the edge's height never sees zero.
			if (((points[i].Y <= y && y < points[previous].Y) || (points[previous].Y <= y && y < points[i].Y)) && x < (points[previous].X - points[i].X) * (y - points[i].Y) / (points[previous].Y - points[i].Y) + points[i].X)
			{
				inside = !inside;
			}
			previous = i;
		}
		return inside;
	}

	/// <summary>
	/// Shortest distance from (x, y) to the segment from (x1, y1) to (x2, y2). It is the
	/// perpendicular distance when the perpendicular's foot falls on the segment, and otherwise the
	/// distance to the nearer endpoint. x1, y1 and x2 are reused below to hold intermediate
	/// distances.
	/// </summary>
	public static double DistanceToSegment(double x1, double y1, double x2, double y2, double x, double y)
	{
		double dx = 0.0;
		double dy = 0.0;
		// 1e-323 is near the smallest positive double, so this test finds equal coordinates.
		// Vertical and horizontal segments need their own branches because the slope form divides
		// by the x difference and then by the slope.
		if (Math.Abs(x2 - x1) < 1E-323)
		{
			if (Math.Abs(y2 - y1) < 1E-323)
			{
				dx = x1 - x;
				dy = y1 - y;
			}
			else
			{
				// When y lies within the vertical segment's span, the horizontal gap is the
				// answer. Otherwise the gap to the nearer end is combined with the horizontal gap
				// in the final square root.
				dx = Math.Abs(x1 - x);
				if ((y1 <= y && y <= y2) || (y1 >= y && y >= y2))
				{
					return dx;
				}
				dy = Math.Abs(y1 - y);
				y1 = Math.Abs(y2 - y);
				if (y1 < dy)
				{
					dy = y1;
				}
			}
		}
		else if (Math.Abs(y2 - y1) < 1E-323)
		{
			dy = Math.Abs(y1 - y);
			if ((x1 <= x && x <= x2) || (x1 >= x && x >= x2))
			{
				return dy;
			}
			dx = Math.Abs(x1 - x);
			x1 = Math.Abs(x2 - x);
			if (x1 < dx)
			{
				dx = x1;
			}
		}
		else
		{
			// Intersects the segment's line y = slope * x + intercept with the perpendicular
			// through the point. Example: segment (0, 0) to (2, 2) with point (2, 0) gives slope
			// 1, normal slope -1 and normal intercept 2. The foot is at (1, 1), which lies on the
			// segment, so the result is the square root of 2.
			double slope = (y2 - y1) / (x2 - x1);
			double intercept = y1 - slope * x1;
			double normalSlope = -1.0 / slope;
			double normalIntercept = y - normalSlope * x;
			double footX = (normalIntercept - intercept) / (slope - normalSlope);
			double footY = normalSlope * footX + normalIntercept;
			if ((x1 <= footX && footX <= x2) || (x1 >= footX && footX >= x2))
			{
				dx = footX - x;
				dy = footY - y;
			}
			else
			{
				// The foot lies past an end, so the smaller of the two endpoint distances is
				// returned.
				dx = x1 - x;
				dy = y1 - y;
				x1 = Math.Sqrt(dx * dx + dy * dy);
				dx = x2 - x;
				dy = y2 - y;
				x2 = Math.Sqrt(dx * dx + dy * dy);
				if (x1 < x2)
				{
					x2 = x1;
				}
				return x2;
			}
		}
		return Math.Sqrt(dx * dx + dy * dy);
	}

	public static Point[] GetArcPoints(Point center, int startAngle, int endAngle, int radius)
	{
		return GetArcPoints(center, startAngle, endAngle, radius, radius, 15);
	}

	public static Point[] GetArcPoints(Point center, int startAngle, int endAngle, int radiusX, int radiusY)
	{
		return GetArcPoints(center, startAngle, endAngle, radiusX, radiusY, 15);
	}

	/// <summary>
	/// Returns integer points along an elliptical arc from startAngle to endAngle in degrees, with
	/// the span split into span / minAngle equal parts. A partial arc forms a pie wedge, with the
	/// center as its first point. A full turn has no center point. Example with 0 to 90, radius 10
	/// and minAngle 15: six segments, eight slots, the center, then points at 0, 15, ..., 90. A
	/// minAngle of zero or less throws.
	/// </summary>
	public static Point[] GetArcPoints(Point center, int startAngle, int endAngle, int radiusX, int radiusY, int minAngle)
	{
		if (minAngle <= 0)
		{
			throw new ArgumentException(Localizer.GetString("Minimal angle should be positive"));
		}
		bool fullCircle = false;
		int extra = 2;
		// Two different angles a whole number of turns apart, such as -90 and 270, become a closed
		// circle from 0 to 360. The circle needs one slot fewer because it has no center point.
		if (startAngle != endAngle && (endAngle - startAngle) % 360 == 0)
		{
			startAngle = 0;
			endAngle = 360;
			fullCircle = true;
			extra = 1;
		}
		else if (endAngle < startAngle)
		{
			int swap = endAngle;
			endAngle = startAngle;
			startAngle = swap;
		}
		if (!fullCircle)
		{
			// Reduces a partial span to under one turn, so 0 to 450 becomes 0 to 90. Equal angles
			// give a zero span, one segment and a step of 0.
			endAngle = startAngle + (endAngle - startAngle) % 360;
		}
		int segments = (endAngle - startAngle) / minAngle;
		if (segments == 0)
		{
			segments = 1;
		}
		Point[] points = new Point[segments + extra];
		double angleStep = (double)(endAngle - startAngle) / (double)segments;
		int index = 0;
		if (!fullCircle)
		{
			points[0] = center;
			index = 1;
		}
		// For ellipses, the boundary angles are converted and truncated to whole degrees. The end
		// is moved a full turn past the start if it wrapped, and the step is recomputed with a
		// minimum of one degree.
		if (radiusX != radiusY)
		{
			double ratio = (double)radiusX / (double)radiusY;
			startAngle = DoubleToInt(AdjustEllipseAngle(startAngle * DegreesToRadians, ratio) * RadiansToDegrees);
			endAngle = DoubleToInt(AdjustEllipseAngle(endAngle * DegreesToRadians, ratio) * RadiansToDegrees);
			if (endAngle < startAngle)
			{
				endAngle += 360;
			}
			angleStep = (double)(endAngle - startAngle) / (double)segments;
			if (angleStep < 1.0)
			{
				angleStep = 1.0;
			}
		}
		double angle = startAngle;
		// This check ends the loop once the array is full, which is what stops it when angleStep
		// is 0.
		while (angle <= (double)endAngle)
		{
			if (index >= points.Length)
			{
				break;
			}
			points[index].X = center.X + DoubleToInt((double)radiusX * Math.Cos(angle * DegreesToRadians));
			points[index].Y = center.Y + DoubleToInt((double)radiusY * Math.Sin(angle * DegreesToRadians));
			index++;
			angle += angleStep;
		}
		// If stepping stopped one slot short, for example because repeated additions of angleStep
		// ended just past endAngle, that slot gets the exact end point.
		if (index == points.Length - 1)
		{
			points[index].X = center.X + DoubleToInt((double)radiusX * Math.Cos((double)endAngle * DegreesToRadians));
			points[index].Y = center.Y + DoubleToInt((double)radiusY * Math.Sin((double)endAngle * DegreesToRadians));
		}
		return points;
	}

	/// <summary>
	/// Converts a polar angle in radians to the parameter t of the ellipse point (rx cos t, ry sin
	/// t), so that each point lies on the ray at the requested angle. tan t equals ratio *
	/// tan(angle). The input is first wrapped into [0, 2pi].
	/// </summary>
	private static double AdjustEllipseAngle(double angle, double ratio)
	{
		while (angle < 0.0)
		{
			angle += Math.PI * 2.0;
		}
		while (angle > Math.PI * 2.0)
		{
			angle -= Math.PI * 2.0;
		}
		double result = Math.Atan(ratio * Math.Tan(angle));
		// Math.Atan returns only values between -pi/2 and pi/2. Second- and third-quadrant angles
		// therefore get pi added, and a negative fourth-quadrant result is lifted into [0, 2pi).
		if (angle > Math.PI / 2.0 && angle <= Math.PI * 3.0 / 2.0)
		{
			result += Math.PI;
		}
		if (result < 0.0)
		{
			result += Math.PI * 2.0;
		}
		return result;
	}

	/// <summary>
	/// The low bound is tested first. NaN fails both comparisons and is returned unchanged.
	/// </summary>
	public static double Clamp(double n, double nLow, double nHigh)
	{
		if (n < nLow)
		{
			return nLow;
		}
		if (n > nHigh)
		{
			return nHigh;
		}
		return n;
	}

	public static float Clamp(float n, float nLow, float nHigh)
	{
		if (n < nLow)
		{
			return nLow;
		}
		if (n > nHigh)
		{
			return nHigh;
		}
		return n;
	}

	/// <summary>
	/// A font larger than 10000 units is replaced by a copy at 10000 with the same family, style,
	/// unit and GDI settings. The passed font is disposed, so callers may use only the returned
	/// font afterward. Null and smaller fonts come back as given.
	/// </summary>
	public static Font LimitFontSize(Font font)
	{
		if (font != null && font.Size > 10000f)
		{
			Font limited = new Font(font.FontFamily, 10000f, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			font.Dispose();
			font = limited;
		}
		return font;
	}

	/// <summary>
	/// Cohen–Sutherland out code: bit 1 means left of the rectangle, 2 right, 4 below Bottom (y
	/// greater, as in screen coordinates) and 8 above Top. A point exactly on an edge counts as
	/// inside.
	/// </summary>
	private static int GetOutCode(System.Drawing.RectangleF rect, System.Drawing.PointF point)
	{
		int code = 0;
		if (point.X < rect.Left)
		{
			code++;
		}
		else if (point.X > rect.Right)
		{
			code += 2;
		}
		if (point.Y > rect.Bottom)
		{
			code += 4;
		}
		else if (point.Y < rect.Top)
		{
			code += 8;
		}
		return code;
	}

	/// <summary>
	/// Clips the segment from points[0] to points[1] against rect. It returns the visible part as a
	/// new two-point array, or null when nothing is visible. Only the first two entries are read,
	/// and the array itself is not written. The outside end is swapped into start before it moves,
	/// so the returned points can be in reverse order.
	/// </summary>
	public static System.Drawing.PointF[] ClipLineSegment(System.Drawing.RectangleF rect, System.Drawing.PointF[] points)
	{
		float inverseSlope = 0f;
		float slope = 0f;
		bool visible = false;
		int iterations = 4;
		System.Drawing.PointF start = points[0];
		System.Drawing.PointF end = points[1];
		int startCode = GetOutCode(rect, start);
		int endCode = GetOutCode(rect, end);
		float deltaX = end.X - start.X;
		float deltaY = end.Y - start.Y;
		// slope is used for the left and right edges and inverseSlope for the top and bottom
		// edges. Each stays 0 when undefined. Both ends of a vertical or horizontal segment share
		// that side bit, so the first test rejects the segment before the zero is used.
		if (deltaX != 0f)
		{
			slope = deltaY / deltaX;
		}
		else if (deltaY == 0f)
		{
			if (startCode == 0 && endCode == 0)
			{
				return new System.Drawing.PointF[2] { start, end };
			}
			return null;
		}
		if (deltaY != 0f)
		{
			inverseSlope = deltaX / deltaY;
		}
		// Each pass rejects the segment when both ends share an outside bit and accepts it when
		// both are inside. Otherwise it moves the outside end onto one boundary line. The
		// countdown from 4 allows five passes, and if none decides, the segment counts as
		// invisible.
		do
		{
			if ((startCode & endCode) > 0)
			{
				break;
			}
			if (startCode == 0 && endCode == 0)
			{
				visible = true;
				break;
			}
			// Swapping makes start the outside end, so only start is ever moved.
			if (startCode == 0)
			{
				int swapCode = startCode;
				startCode = endCode;
				endCode = swapCode;
				float swap = start.X;
				start.X = end.X;
				end.X = swap;
				swap = start.Y;
				start.Y = end.Y;
				end.Y = swap;
			}
			if ((startCode & 1) > 0)
			{
				start.Y += slope * (rect.Left - start.X);
				start.X = rect.Left;
			}
			else if ((startCode & 2) > 0)
			{
				start.Y += slope * (rect.Right - start.X);
				start.X = rect.Right;
			}
			else if ((startCode & 4) > 0)
			{
				start.X += inverseSlope * (rect.Bottom - start.Y);
				start.Y = rect.Bottom;
			}
			else if ((startCode & 8) > 0)
			{
				start.X += inverseSlope * (rect.Top - start.Y);
				start.Y = rect.Top;
			}
			// After a move the point can still be outside another edge, as in a corner region, so
			// its code is recomputed for the next pass.
			startCode = GetOutCode(rect, start);
		}
		while (--iterations >= 0);
		if (visible)
		{
			return new System.Drawing.PointF[2] { start, end };
		}
		return null;
	}

	private static int GetOutCode(RectangleF rect, double x, double y)
	{
		int code = 0;
		if (x < (double)rect.Left)
		{
			code++;
		}
		else if (x > (double)rect.Right)
		{
			code += 2;
		}
		if (y > (double)rect.Bottom)
		{
			code += 4;
		}
		else if (y < (double)rect.Top)
		{
			code += 8;
		}
		return code;
	}

	/// <summary>
	/// Double-precision form of the array overload, with the same passes; the rectangle's float
	/// edges are widened for comparison. The ref coordinates are overwritten only when true is
	/// returned, and start and end may come back exchanged.
	/// </summary>
	public static bool ClipLineSegment(RectangleF rect, ref double x0, ref double y0, ref double x1, ref double y1)
	{
		double inverseSlope = 0.0;
		double slope = 0.0;
		bool visible = false;
		double startX = x0;
		double startY = y0;
		double endX = x1;
		double endY = y1;
		int startCode = GetOutCode(rect, startX, startY);
		int endCode = GetOutCode(rect, endX, endY);
		double deltaX = endX - startX;
		double deltaY = endY - startY;
		if (deltaX != 0.0)
		{
			slope = deltaY / deltaX;
		}
		else if (deltaY == 0.0)
		{
			if (startCode == 0 && endCode == 0)
			{
				x0 = startX;
				y0 = startY;
				x1 = endX;
				y1 = endY;
				return true;
			}
			return false;
		}
		if (deltaY != 0.0)
		{
			inverseSlope = deltaX / deltaY;
		}
		int iterations = 4;
		do
		{
			if ((startCode & endCode) > 0)
			{
				break;
			}
			if (startCode == 0 && endCode == 0)
			{
				visible = true;
				break;
			}
			if (startCode == 0)
			{
				int swapCode = startCode;
				startCode = endCode;
				endCode = swapCode;
				double swap = startX;
				startX = endX;
				endX = swap;
				swap = startY;
				startY = endY;
				endY = swap;
			}
			if ((startCode & 1) > 0)
			{
				startY += slope * ((double)rect.Left - startX);
				startX = rect.Left;
			}
			else if ((startCode & 2) > 0)
			{
				startY += slope * ((double)rect.Right - startX);
				startX = rect.Right;
			}
			else if ((startCode & 4) > 0)
			{
				startX += inverseSlope * ((double)rect.Bottom - startY);
				startY = rect.Bottom;
			}
			else if ((startCode & 8) > 0)
			{
				startX += inverseSlope * ((double)rect.Top - startY);
				startY = rect.Top;
			}
			startCode = GetOutCode(rect, startX, startY);
		}
		while (--iterations >= 0);
		if (visible)
		{
			x0 = startX;
			y0 = startY;
			x1 = endX;
			y1 = endY;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the index of the last element below value, or 0 when no element is below it. values
	/// must be sorted ascending. An empty array makes the search return 0, and values[0] then
	/// throws. Example: {0, 10, 20, 30} with 20 finds index 2 and steps to 1, since 10 &lt; 20.
	/// With 25, the search ends at 3 and steps to 2.
	/// </summary>
	public static int FindLowerIndex(double[] values, double value)
	{
		int index = BinarySearchIndex(values, value);
		while (values[index] >= value && index > 0)
		{
			index--;
		}
		return index;
	}

	/// <summary>
	/// Returns the index of the first element above value, or the last index when none is above it.
	/// Example: {0, 10, 20, 30} with 20 moves from 2 to 3.
	/// </summary>
	public static int FindUpperIndex(double[] values, double value)
	{
		int index = BinarySearchIndex(values, value);
		while (values[index] <= value && index < values.Length - 1)
		{
			index++;
		}
		return index;
	}

	/// <summary>
	/// Returns the index of an exact match, or else the last middle probed. That index is next to
	/// value's insertion point, on either side of it. Example: {0, 10, 20, 30} with 25 probes 1, 2
	/// and 3 and returns 3. An empty array returns 0.
	/// </summary>
	public static int BinarySearchIndex(double[] values, double value)
	{
		int low = 0;
		int high = values.Length - 1;
		int middle = 0;
		while (low <= high)
		{
			middle = (low + high) / 2;
			if (value == values[middle])
			{
				return middle;
			}
			if (value < values[middle])
			{
				high = middle - 1;
			}
			else
			{
				low = middle + 1;
			}
		}
		return middle;
	}

	/// <summary>
	/// Builds an outline of four quarter arcs of diameter 2 * rad joined by straight edges, running
	/// clockwise on screen from the top-left. It then fills the outline with brush and strokes it
	/// with pen, skipping either one when it is null. Brush and pen stay the caller's; only the
	/// path is disposed here.
	/// </summary>
	public static void DrawRoundedRectangle(System.Drawing.Graphics graph, System.Drawing.Brush brush, System.Drawing.Pen pen, System.Drawing.RectangleF rect, int rad)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		int diameter = rad * 2;
		graphicsPath.AddArc(rect.Left, rect.Top, diameter, diameter, 180f, 90f);
		graphicsPath.AddLine(rect.Left + (float)rad, rect.Top, rect.Right - (float)rad, rect.Top);
		graphicsPath.AddArc(rect.Right - (float)diameter, rect.Top, diameter, diameter, 270f, 90f);
		graphicsPath.AddLine(rect.Right, rect.Top + (float)rad, rect.Right, rect.Bottom - (float)rad);
		graphicsPath.AddArc(rect.Right - (float)diameter, rect.Bottom - (float)diameter, diameter, diameter, 0f, 90f);
		graphicsPath.AddLine(rect.Right - (float)rad, rect.Bottom, rect.Left + (float)rad, rect.Bottom);
		graphicsPath.AddArc(rect.Left, rect.Bottom - (float)diameter, diameter, diameter, 90f, 90f);
		graphicsPath.AddLine(rect.Left, rect.Bottom - (float)rad, rect.Left, rect.Top + (float)rad);
		// The caller's smoothing mode is saved and restored afterward, so anti-aliasing applies
		// only to this shape.
		System.Drawing.Drawing2D.SmoothingMode smoothingMode = graph.SmoothingMode;
		graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		// Filling before stroking keeps the outline on top of the fill.
		if (brush != null)
		{
			graph.FillPath(brush, graphicsPath);
		}
		if (pen != null)
		{
			graph.DrawPath(pen, graphicsPath);
		}
		graph.SmoothingMode = smoothingMode;
		graphicsPath.Dispose();
	}

	/// <summary>
	/// Moves form inside the working area of the screen holding control. Left is checked before
	/// right and top before bottom, so a form larger than the area ends up aligned to the right or
	/// bottom edge. Example: with an area from 0 to 1000, a form 1200 wide at X -50 moves to X 0
	/// and then to -200.
	/// </summary>
	public static void KeepFormInWorkingArea(System.Windows.Forms.Control control, System.Windows.Forms.Form form)
	{
		Rectangle workingArea = System.Windows.Forms.Screen.GetWorkingArea(control);
		if (form.Location.X < workingArea.Left)
		{
			form.Location = new System.Drawing.Point(workingArea.Left, form.Location.Y);
		}
		if (form.Location.X + form.Size.Width > workingArea.Right)
		{
			form.Location = new System.Drawing.Point(workingArea.Right - form.Size.Width, form.Location.Y);
		}
		if (form.Location.Y < workingArea.Top)
		{
			form.Location = new System.Drawing.Point(form.Location.X, workingArea.Top);
		}
		if (form.Location.Y + form.Size.Height > workingArea.Bottom)
		{
			form.Location = new System.Drawing.Point(form.Location.X, workingArea.Bottom - form.Size.Height);
		}
	}

	/// <summary>
	/// Places form under control's bottom-left corner in screen coordinates, then pulls it back
	/// horizontally into the working area. Nothing happens when control is null.
	/// </summary>
	public static void PositionFormBelowControl(System.Windows.Forms.Control control, System.Windows.Forms.Form form)
	{
		if (control != null)
		{
			form.Location = control.PointToScreen(new System.Drawing.Point(0, control.Height));
			Rectangle workingArea = System.Windows.Forms.Screen.GetWorkingArea(control);
			if (form.Location.X < workingArea.Left)
			{
				form.Location = new System.Drawing.Point(workingArea.Left, form.Location.Y);
			}
			if (form.Location.X + form.Size.Width > workingArea.Right)
			{
				form.Location = new System.Drawing.Point(workingArea.Right - form.Size.Width, form.Location.Y);
			}
			// A form that would run past the bottom is flipped above the control, with its bottom
			// edge at the control's top; the top edge is not checked after that.
			if (form.Location.Y + form.Size.Height > workingArea.Bottom)
			{
				System.Drawing.Point point = control.PointToScreen(new System.Drawing.Point(0, 0));
				form.Location = new System.Drawing.Point(form.Location.X, point.Y - form.Size.Height);
			}
		}
	}

	/// <summary>
	/// Creates a brush that blends color1 into color2 over rect according to gradientStyle. It
	/// returns null when either color is empty, when rect is one pixel or less in either dimension,
	/// or for a style with no case. The caller owns the returned brush.
	/// </summary>
	public static System.Drawing.Brush CreateGradientBrush(System.Drawing.Color color1, System.Drawing.Color color2, System.Drawing.Rectangle rect, C1.Util.Styles.GradientStyleEnum gradientStyle)
	{
		System.Drawing.Point start = System.Drawing.Point.Empty;
		System.Drawing.Point end = System.Drawing.Point.Empty;
		if (color1.IsEmpty || color2.IsEmpty || rect.Width <= 1 || rect.Height <= 1)
		{
			return null;
		}
		switch (gradientStyle)
		{
		// Horizontal blends along the top edge from left to right, Vertical down the left edge,
		// Diagonal from bottom-left to top-right, and DiagonalBack from top-left to bottom-right.
		case C1.Util.Styles.GradientStyleEnum.Horizontal:
			start.X = rect.Left;
			start.Y = rect.Top;
			end.X = rect.Right;
			end.Y = rect.Top;
			break;
		case C1.Util.Styles.GradientStyleEnum.Vertical:
			start.X = rect.Left;
			start.Y = rect.Top;
			end.X = rect.Left;
			end.Y = rect.Bottom;
			break;
		case C1.Util.Styles.GradientStyleEnum.Diagonal:
			start.X = rect.Left;
			start.Y = rect.Bottom;
			end.X = rect.Right;
			end.Y = rect.Top;
			break;
		case C1.Util.Styles.GradientStyleEnum.DiagonalBack:
			start.X = rect.Left;
			start.Y = rect.Top;
			end.X = rect.Right;
			end.Y = rect.Bottom;
			break;
		// An ellipse with the rectangle's proportions, scaled by the square root of 2, passes
		// through the corners, so the whole rectangle lies inside the path, with color2 at the
		// corners.
		case C1.Util.Styles.GradientStyleEnum.Radial:
		{
			int centerX = (rect.Left + rect.Right) / 2;
			int centerY = (rect.Top + rect.Bottom) / 2;
			GraphicsPath graphicsPath = new GraphicsPath();
			double aspect = (double)rect.Width / (double)rect.Height;
			aspect *= aspect;
			double halfWidth = rect.Width / 2;
			double halfWidthSquared = halfWidth * halfWidth;
			double halfHeightSquared = rect.Height / 2;
			halfHeightSquared *= halfHeightSquared;
			// With half sizes a and b, aspect * b^2 equals a^2, so the radii are a * sqrt 2 and b
			// * sqrt 2, plus one pixel. Example for 100 by 50: radiusX is sqrt(5000) = 70.7,
			// truncated to 70, plus 1 = 71. radiusY is sqrt(1250) = 35.4, which gives 36. The half
			// sizes use integer division.
			int radiusX = (int)Math.Sqrt(halfWidthSquared + aspect * halfHeightSquared) + 1;
			int radiusY = (int)Math.Sqrt(halfWidthSquared / aspect + halfHeightSquared) + 1;
			graphicsPath.AddEllipse(centerX - radiusX, centerY - radiusY, radiusX * 2, radiusY * 2);
			return new PathGradientBrush(graphicsPath)
			{
				CenterPoint = new PointF(centerX, centerY),
				CenterColor = color1,
				SurroundColors = new Color[1] { color2 }
			};
		}
		// The path is the rectangle itself, and every corner is paired with color2, so color1 at
		// the center fades toward each corner.
		case C1.Util.Styles.GradientStyleEnum.FromCenter:
		{
			PointF centerPoint = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
			return new PathGradientBrush(new Point[4]
			{
				new Point(rect.Left, rect.Top),
				new Point(rect.Left, rect.Bottom),
				new Point(rect.Right, rect.Bottom),
				new Point(rect.Right, rect.Top)
			})
			{
				CenterPoint = centerPoint,
				CenterColor = color1,
				SurroundColors = new Color[4] { color2, color2, color2, color2 }
			};
		}
		// The corner colors alternate color1 and color2 in corner order, so color1 runs along the
		// top-left to bottom-right diagonal. The next case swaps them to use the other diagonal.
		case C1.Util.Styles.GradientStyleEnum.DiagonalCenter:
		{
			PathGradientBrush diagonalBrush = new PathGradientBrush(new Point[4]
			{
				new Point(rect.Left, rect.Top),
				new Point(rect.Left, rect.Bottom),
				new Point(rect.Right, rect.Bottom),
				new Point(rect.Right, rect.Top)
			});
			diagonalBrush.CenterColor = color1;
			diagonalBrush.SurroundColors = new Color[4] { color1, color2, color1, color2 };
			return diagonalBrush;
		}
		case C1.Util.Styles.GradientStyleEnum.DiagonalBackCenter:
		{
			PathGradientBrush diagonalBackBrush = new PathGradientBrush(new Point[4]
			{
				new Point(rect.Left, rect.Top),
				new Point(rect.Left, rect.Bottom),
				new Point(rect.Right, rect.Bottom),
				new Point(rect.Right, rect.Top)
			});
			diagonalBackBrush.CenterColor = color1;
			diagonalBackBrush.SurroundColors = new Color[4] { color2, color1, color2, color1 };
			return diagonalBackBrush;
		}
		// The midpoints of the left and right edges carry color1, which forms a band across the
		// middle height that fades to color2 at the top and bottom. Each surround color belongs to
		// the point at the same position.
		case C1.Util.Styles.GradientStyleEnum.VerticalCenter:
		{
			int middleY = (rect.Top + rect.Bottom) / 2;
			PathGradientBrush verticalBrush = new PathGradientBrush(new Point[6]
			{
				new Point(rect.Left, rect.Top),
				new Point(rect.Left, middleY),
				new Point(rect.Left, rect.Bottom),
				new Point(rect.Right, rect.Bottom),
				new Point(rect.Right, middleY),
				new Point(rect.Right, rect.Top)
			});
			verticalBrush.CenterColor = color1;
			verticalBrush.SurroundColors = new Color[6] { color2, color1, color2, color2, color1, color2 };
			return verticalBrush;
		}
		// Here the midpoints of the bottom and top edges carry color1, which forms a vertical band
		// through the middle width.
		case C1.Util.Styles.GradientStyleEnum.HorizontalCenter:
		{
			int middleX = (rect.Left + rect.Right) / 2;
			PathGradientBrush horizontalBrush = new PathGradientBrush(new Point[6]
			{
				new Point(rect.Left, rect.Top),
				new Point(rect.Left, rect.Bottom),
				new Point(middleX, rect.Bottom),
				new Point(rect.Right, rect.Bottom),
				new Point(rect.Right, rect.Top),
				new Point(middleX, rect.Top)
			});
			horizontalBrush.CenterColor = color1;
			horizontalBrush.SurroundColors = new Color[6] { color2, color2, color1, color2, color2, color1 };
			return horizontalBrush;
		}
		default:
			return null;
		}
		// Only the four straight styles, which set start and end, reach this line.
		return new LinearGradientBrush(start, end, color1, color2);
	}
}
