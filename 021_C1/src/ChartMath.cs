/*
 * Static helpers for chart layout and drawing. They cover integer and rounding primitives,
 * order-of-magnitude and "nice" step selection for axis scales, linear and logarithmic tick
 * arrays, and culture-invariant joining and splitting of number arrays. They also cover
 * point-in-polygon and point-to-segment tests, arc point generation, outcode-based segment
 * clipping against a rectangle, sorted-array index search, and GDI+ and window-placement
 * utilities. The class keeps no state beyond two public conversion factors, so its methods can be
 * called in any order. Several tick and parsing routines swallow exceptions and return whatever
 * they had built, which may be null or a two-element default.
 */
using System;
using System.Text;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Data;

using System.Windows.Forms;
using System.Globalization;

/// <summary>
/// Numeric, geometric and drawing helper functions used by the chart.
/// </summary>
class ChartMath
{
	/// <summary>
	/// Multiply degrees by this to get radians; GetArcPoints applies it to every computed point and
	/// to the ellipse angle adjustment.
	/// </summary>
	public static double DegreesToRadiansFactor = 0.017453292519943295;
	/// <summary>
	/// Inverse of DegreesToRadiansFactor, used to turn the radian result of AdjustEllipseAngle back
	/// into degrees.
	/// </summary>
	public static double RadiansToDegreesFactor = 57.29577951308232;

	#region Binary operations

	public static int IntegerDivide(int a, int b)
	{
		// C# integer division already truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3;
		// a zero b throws DivideByZeroException.
		return (int)(a / b);
	}

	public static int Halve(int a)
	{
		// Arithmetic shift rounds toward negative infinity, so 5 gives 2 but -5 gives -3.
		return a >> 1;
	}

	public static int TruncateSingle(float a)
	{
		// The cast truncates toward zero: 2.9f gives 2 and -2.9f gives -2.
		return (int)a;
	}

	public static int TruncateDouble(double a)
	{
		return (int)a;
	}
	/// <summary>
	/// Performs logical binary And operation.
	/// The result is bitwise And of int arguments.
	/// For logical arguments 1 is considered as true and 0 is considered as false.
	/// </summary>
	public static int BitwiseAnd(int a, int b)
	{
		// Because the operation is bitwise, values other than 0 and 1 do not act as booleans: 2 &
		// 1 gives 0.
		return a & b;
	}

	/// <summary>
	/// Performs logical binary Or operation.
	/// The result is bitwise Or of int arguments.
	/// For logical arguments 1 is considered as true and 0 is considered as false.
	/// </summary>
	public static int BitwiseOr(int a, int b)
	{
		return a | b;
	}

	/// <summary>
	/// Rounds towards zero.
	/// </summary>
	public static double RoundTowardZero(double a)
	{
		// Ceiling for negatives and Floor otherwise both move toward zero: -2.7 gives -2 and 2.7
		// gives 2.
		if (a < 0.0)
			return Math.Ceiling(a);
		else
			return Math.Floor(a);
	}

	/// <summary>
	/// Rounds away from zero.
	/// </summary>
	public static double RoundAwayFromZero(double a)
	{
		// -2.3 gives -3 and 2.3 gives 3; BuildTickSequence uses this to push maximum / increment
		// outward to a whole count.
		if (a < 0.0)
			return Math.Floor(a);
		else
			return Math.Ceiling(a);
	}
	#endregion

	#region Math operations


	/// <summary>
	/// Computes power of 10 of the integer part of the  argument. 
	/// </summary>
	public static int GetOrderOfMagnitudeSingle(float a)
	{
		return GetOrderOfMagnitude(a);
	}

	/// <summary>
	/// Computes power of 10 of the integer part of the  argument. 
	/// </summary>
	public static int GetOrderOfMagnitude(double a)
	{
		// Log10 is undefined for these inputs, so zero, negatives and NaN all return 0.
		if (a <= 0 || double.IsNaN(a))
			return 0;

		// Truncated base-10 logarithm: 450 gives 2, 0.045 gives -1.
		int res = (int)RoundTowardZero(Math.Log10(a));
		if (a / Math.Pow(10.0, res) < 3)
			res = -res + 1;

		return res;
	}

	/// <summary>
	/// Rounds a to decs significant digits. For a = 1234.5678 and decs = 3: log10 ≈ 3.09 truncates
	/// to 3, dec = 3 - 1 - 3 = -1, a * 10^-1 = 123.45678 rounds to 123, and scaling back gives
	/// 1230.
	/// </summary>
	private static double RoundOff(double a, int decs)
	{
		// Log10 would give -Infinity or NaN for these, so they are returned unchanged.
		if (a == 0 || double.IsNaN(a))
			return a;
		// The input is kept so it can be returned if the scaling below overflows.
		double da = a;
		bool neg = (a < 0);
		// Works on the magnitude so Log10 is defined; the sign is restored after rounding.
		if (a < 0)
			a = -a;
		double ad = Math.Log10(a);
		ad = ad > 0 ? Math.Floor(ad) : Math.Ceiling(ad);
		int dec = decs - 1 - (int)ad;

		a = Math.Round(a * Math.Pow(10, dec)) * Math.Pow(10, -dec);

		if (neg)
			a = -a;

		// For extreme exponents 10^dec can overflow, turning the product infinite or NaN; the
		// unrounded input is returned instead.
		if (double.IsInfinity(a) || double.IsNaN(a))
			a = da;
		return a;
	}


	public static float CeilingToDecimalPlaceSingle(int digs, float a)
	{
		return (float)CeilingToDecimalPlace(digs, (double)a);
	}

	/// <summary>
	/// digs is a power-of-ten exponent, not a count of decimals: digs = -2 with a = 3.141 gives
	/// Ceiling(314.1) = 315, then 3.15; digs = 2 with a = 341 gives 400.
	/// </summary>
	public static double CeilingToDecimalPlace(int digs, double a)
	{
		double pow = Math.Pow(10.0, digs);
		// Rounding to 14 significant digits removes binary noise left when multiplying by a
		// non-integral power of ten.
		return RoundOff(Math.Ceiling(a / (double)pow) * pow, 14);
	}

	public static float FloorToDecimalPlaceSingle(int digs, float a)
	{
		return (float)FloorToDecimalPlace(digs, (double)a);
	}

	public static double FloorToDecimalPlace(int digs, double a)
	{
		double pow = Math.Pow(10.0, digs);
		// Same scheme rounded down: digs = -1 with a = 2.78 gives Floor(27.8) = 27, then 2.7.
		return RoundOff(Math.Floor(a / (double)pow) * pow, 14);
	}

	/// <summary>
	/// Returns the larger of decimalCount and the digit count after the decimal separator that fmt
	/// produces for a, cntr, a + rng, cntr - rng and rng. Values shown in exponent notation and
	/// formatting errors are skipped, so the incoming count acts as a floor.
	/// </summary>
	public static int GetRequiredDecimals(int decimalCount, double a, double cntr, double rng, string fmt)
	{
		// A null format is treated as the empty string, which ToString handles as general
		// formatting.
		if(fmt == null)
			fmt = "";
		foreach (double aa in new double[] {a, cntr, a + rng, cntr - rng, rng})
		{
			try
			{
				string str = aa.ToString(fmt);
				// A string containing E in either case is in exponent notation, where digits after
				// the separator are not decimal places.
				if (str.IndexOf("E", StringComparison.OrdinalIgnoreCase) >= 0)
					continue;
				// ToString(fmt) without a provider formats with the current culture, so that
				// culture's symbols are the ones to strip and search for.
				NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
				// Signs and group separators are removed, so "-1,234.50" in an English culture
				// becomes "1234.50".
				str = aa.ToString(fmt)
					.Replace(nfi.NegativeSign, "")
					.Replace(nfi.PositiveSign, "")
					.Replace(nfi.NumberGroupSeparator, "");

				int strDecimalCount = str.IndexOf(nfi.NumberDecimalSeparator);
				if (strDecimalCount >= 0)
				{
					// Digits after the separator: for "1234.50" the separator is at index 4 and
					// the length is 7, giving 2.
					strDecimalCount = str.Length - strDecimalCount - 1;
					if (decimalCount < strDecimalCount)
						decimalCount = strDecimalCount;
				}
			}
			catch { }
		}
		return decimalCount;
	}

	public static float GetNiceStepSingle(float a, int digs, bool d5)
	{
		return (float)GetNiceStep((double)a, digs, d5);
	}

	/// <summary>
	/// Scales |a| by 10^-digs, snaps it to 1, 2, 5 or 10 and scales back. With d5 true the cut
	/// points are 1.5, 3 and 7, picking a near value; with d5 false they are 1, 2 and 5, so the
	/// step never shrinks. For aa = 2.5, d5 true gives 2 and d5 false gives 5; for a = 0.36 with
	/// digs = -1 both give 0.5.
	/// </summary>
	public static double GetNiceStep(double a, int digs, bool d5)
	{
		// Zero returns zero and negatives are taken by magnitude, so the result is never negative.
		if (a == 0) return a;
		if (a < 0)
		{
			a = -a;
		}
		double aa = a / (double)Math.Pow(10.0, digs);
		double v = 10;
		if (d5)
		{
			if (aa < 1.5)
				v = 1;
			else if (aa < 3)
				v = 2;
			else if (aa < 7)
				v = 5;
		}
		else
		{
			if (aa <= 1)
				v = 1;
			else if (aa <= 2)
				v = 2;
			else if (aa <= 5)
				v = 5;
		}
		return v * (double)Math.Pow(10.0, digs);
	}

	public static float GetNiceNumberSingle(float a)
	{
		return (float)GetNiceNumber((double)a);
	}

	/// <summary>
	/// Like GetNiceStep with d5 false, but digs comes from a's own truncated logarithm. For a = 37:
	/// digs = 1, aa = 3.7, v = 5, result 50. For a = 0.037: digs = -1, aa = 0.37 ≤ 1, result 0.1.
	/// </summary>
	public static double GetNiceNumber(double a)
	{
		if (a == 0) return a;
		if (a < 0)
		{
			a = -a;
		}
		int digs = (int)RoundTowardZero(Math.Log10(a));
		double aa = a / (double)Math.Pow(10.0, digs);
		double v = 10;
		if (aa <= 1)
			v = 1;
		else if (aa <= 2)
			v = 2;
		else if (aa <= 5)
			v = 5;

		return v * (double)Math.Pow(10.0, digs);
	}


	public static float[] GetTickValuesSingle(float minimum, float maximum, float increment, int precision)
	{
		double[] variants = GetTickValues(minimum, maximum, increment, precision);
		float[] vvar = (float[])Array.CreateInstance(typeof(float), variants.Length);
		for (int i = 0; i < variants.Length; i++)
			vvar[i] = (float)variants[i];

		return vvar;
	}

	public static double[] GetTickValues(double minimum, double maximum, double increment, int precision)
	{
		// Always takes the logarithmic rounding path.
		return GetTickValuesWithRounding(minimum, maximum, increment, precision, true);
	}

	public static double[] GetTickValuesWithRounding(double minimum, double maximum, double increment, int precision, bool isLogarithmic)
	{
		// Never takes the decimal-truncate path.
		return BuildTickSequence(minimum, maximum, increment, precision, isLogarithmic, false);
	}

	/// <summary>
	/// Builds ticks that start at maximum and step by increment toward minimum. The count is
	/// round(minimum / increment) - round(maximum / increment) + 1, so a sequence needs minimum to
	/// be at least maximum. Exceptions are swallowed, leaving ret as far as it was built.
	/// </summary>
	public static double[] BuildTickSequence(double minimum, double maximum, double increment, int precision, bool isLogarithmic, bool useDecimalTruncate)
	{


		#region migrated
		double[] ret = null;
		double newMax = maximum;
		try
		{

			// A zero increment would divide by zero below, so the two ends are returned as given.
			if (increment == 0)
				return new double[] { minimum, maximum };


			// Keeps precision + 1, the digit count passed to Math.Round, within the 0..15 range
			// that Math.Round accepts; precision 20 becomes 14.
			if (precision + 1 < 0)
				precision = -1;
			else if (precision + 1 > 15)
				precision = 14;

			if (isLogarithmic)
			{
				// Moves maximum to the multiple of increment reached by rounding maximum /
				// increment away from zero, when that stays below minimum; 0.5 with increment 2
				// becomes 2.
				double d = RoundAwayFromZero(maximum / increment);
				// Above 1E-5 the product is rounded to precision + 1 decimals. For smaller values
				// the quotient is rounded before scaling, so a few decimals cannot round a tiny
				// value to zero.
				if (maximum > 1E-5)
					d = Math.Round(d * increment, precision + 1);
				else
					d = Math.Round(d, precision + 1) * increment;
				if (d < minimum)
					maximum = d;
			}

			// Both ends are measured in increments and rounded to 5 decimals before the cast, so
			// 0.3 / 0.1 = 2.9999999999999996 becomes 3 rather than truncating to 2.
			long bottom = (long)Math.Round(minimum / increment, 5);
			long top = (long)Math.Round(maximum / increment, 5);

			int ct = (int)(bottom - top + 1);

			if (ct > 1 && !useDecimalTruncate)
			{
				if (top * increment < maximum)
				{
					ct--;
					maximum += increment;
				}

				if (maximum + (ct - 1) * increment > minimum)
					ct--;
			}
			if (ct < 1)
			{
				// With no usable count, the result is the original maximum followed by minimum,
				// since increment is set to their difference.
				ct = 2;
				maximum = newMax;
				increment = minimum - maximum;
			}


			ret = new double[ct];
			for (int i = 0; i < ct; i++)
			{

				// The logarithmic path rounds each tick with the same 1E-5 split as above;
				// otherwise, steps of at most 1 in decimal-truncate mode go through
				// AnnotationFormatter.MyRoundOff.
				if (isLogarithmic)
				{
					if (maximum > 1E-5)
						ret[i] = Math.Round(maximum + i * increment, precision + 1);
					else
						ret[i] = Math.Round((maximum + i * increment) / increment, precision + 1) * increment;
				}
				else
					if (useDecimalTruncate && increment <= 1)
					{
						ret[i] = AnnotationFormatter.MyRoundOff(maximum + i * increment, increment, false);
					}
					else
						ret[i] = maximum + i * increment;

			}
		}

		catch { }
		#endregion
		// Null when an exception occurred before the array was allocated.
		return ret;
	}


	/// <summary>
	/// Returns the integer powers of the base from ceil(log maximum) to floor(log minimum). For
	/// base 10, maximum 5 and minimum 2000: 1 to 3, giving 10, 100 and 1000.
	/// </summary>
	public static double[] GetLogTicks(double minimum, double maximum, double arithmBase)
	{
		double[] ret = new double[] { minimum, maximum };
		try
		{

			// Bases at or below 1, and e itself, switch to natural logarithms with Math.Exp.
			bool flag = arithmBase <= 1 || arithmBase == Math.E; // isnatural base
			int bottom = (int)(Math.Ceiling(flag ? Math.Log(maximum) : Math.Log(maximum, arithmBase)));
			int top = (int)(Math.Floor(flag ? Math.Log(minimum) : Math.Log(minimum, arithmBase)));
			int ct = top - bottom + 1;

			// A negative ct makes CreateInstance throw, and the catch returns the two-element
			// default; a zero ct gives an empty array.
			ret = (double[])Array.CreateInstance(typeof(double), ct);
			for (int i = bottom; i <= top; i++)
				ret[i - bottom] = flag ? Math.Exp(i) : Math.Pow(arithmBase, i);
		}
		catch { }
		return ret;
	}

	/// <summary>
	/// True when a is b raised to a positive integer power. With b = 10, a = 100 divides down to 1
	/// and passes, while 50 passes the remainder test but 5 divides to 0.5 and fails.
	/// </summary>
	static bool IsPowerOf(double a, double b)
	{
		if (a % b == 0)
		{
			double ba = a / b;
			while (ba > 1)
				ba /= b;
			return (ba == 1);
		}
		return false;
	}

	/// <summary>
	/// Produces logarithmic ticks. For integer bases, each power base^i adds minor ticks base^i *
	/// (1 + j * increment) while j * increment &lt; base - 1, keeping only values within [maximum,
	/// minimum]; base 10 with increment 1 gives 10, 20, …, 90 for i = 1.
	/// </summary>
	public static double[] GetLogarithmicTicks(double minimum, double maximum, double increment, double arithmBase)
	{
		double[] ret = null;

		#region migrated
		try
		{
			int bottom, top;
			double[] varr;

			if (arithmBase <= 1 || arithmBase == Math.E) // exp for maximum variant only

			{
				// Natural-log case: only whole powers of e from floor(ln maximum) to ceil(ln
				// minimum), with no minor ticks.
				bottom = ChartMath.TruncateDouble(Math.Floor(Math.Log(maximum)));
				top = ChartMath.TruncateDouble(Math.Ceiling(Math.Log(minimum)));

				int ct = top - bottom + 1;
				ret = (double[])Array.CreateInstance(typeof(double), ct);
				for (int i = 0; i < ct; i++)
					ret[i] = Math.Exp(bottom + i);
				return ret;
			}

			bottom = ChartMath.TruncateDouble(Math.Floor(Math.Log(maximum, arithmBase)));
			top = ChartMath.TruncateDouble(Math.Ceiling(Math.Log(minimum, arithmBase)));

			// A non-integer base also gets only whole powers.
			if (arithmBase != Math.Round(arithmBase)) // arithm base is not an integer
			{
				int ct = top - bottom + 1;
				ret = (double[])Array.CreateInstance(typeof(double), ct);
				for (int i = 0; i < ct; i++)
					ret[i] = Math.Pow(arithmBase, bottom + i);
				return ret;
			}

			int count = (int)ChartMath.TruncateDouble((top - bottom + 1) * arithmBase / increment);

			// Over 128 candidates triggers a coarser increment: base / 10 for powers of 10, base /
			// 5 for powers of 5, else base / 16. If that is still over 128, increment becomes the
			// base, leaving one tick per power.
			if (count > 128)
			{
				if (IsPowerOf(arithmBase, 10.0))
					increment = arithmBase / 10.0;
				else if (IsPowerOf(arithmBase, 5.0))
					increment = arithmBase / 5.0;
				else
					increment = arithmBase / 16.0;
				count = (int)ChartMath.TruncateDouble((top - bottom + 1) * arithmBase / increment);
				if (count > 128)
					increment = arithmBase;
			}


			varr = (double[])Array.CreateInstance(typeof(double), count);
			int cvar = 0;

			if (increment > arithmBase)
				increment = arithmBase;
			// The inner loop condition iBound * increment < arithmBase - 1 would never turn false
			// for a non-positive increment, so null is returned.
			if (increment <= 0)
				return null;
			// make logarhythmic
			for (int ibase = bottom; ibase <= top; ibase++)
			{
				double valbase = arithmBase < 2 ? Math.Exp(ibase) : Math.Pow(arithmBase, ibase);

				for (int iBound = 0; iBound * increment < arithmBase - 1; iBound++)
				{
					double val = valbase * (1 + iBound * increment);
					if (val < maximum || val > minimum)
						continue;

					varr[cvar] = val;
					cvar++;
				}
			}
			// rebase vars to std vector

			ret = (double[])Array.CreateInstance(typeof(double), cvar);

			// Copies only the cvar values that passed the range filter.
			Array.Copy(varr, ret, cvar);
		}
		catch { }

		#endregion
		return ret;
	}


	/// <summary>
	/// Grows r in place to the union of r and newRect. Left and top edges move first, so the Right
	/// and Bottom tests use the moved rectangle. r = (10,10,5,5) with newRect = (0,12,20,1): X
	/// becomes 0 with width 15, then Right 15 &lt; 20 adds 5, giving width 20.
	/// </summary>
	public static void ExpandToIncludeF(ref RectangleF r, ref RectangleF newRect)
	{
		if (newRect.X < r.X)
		{
			r.Width += r.X - newRect.X;
			r.X = newRect.X;
		}
		if (newRect.Right > r.Right)
			r.Width += newRect.Right - r.Right;
		if (newRect.Y < r.Y)
		{
			r.Height += r.Y - newRect.Y;
			r.Y = newRect.Y;
		}
		if (newRect.Bottom > r.Bottom)
			r.Height += newRect.Bottom - r.Bottom;
	}

	/// <summary>
	/// Integer twin of ExpandToIncludeF, with the same edge order.
	/// </summary>
	public static void ExpandToInclude(ref Rectangle r, ref Rectangle newRect)
	{
		if (newRect.X < r.X)
		{
			r.Width += r.X - newRect.X;
			r.X = newRect.X;
		}
		if (newRect.Right > r.Right)
			r.Width += newRect.Right - r.Right;
		if (newRect.Y < r.Y)
		{
			r.Height += r.Y - newRect.Y;
			r.Y = newRect.Y;
		}
		if (newRect.Bottom > r.Bottom)
			r.Height += newRect.Bottom - r.Bottom;
	}

	public static string JoinSingles(float[] array, char dlmt)
	{
		// The "r" round-trip format lets SplitSingles parse back the same float.
		return JoinSinglesFormatted(array, dlmt, "r");
	}

	/// <summary>
	/// The invariant culture keeps '.' as decimal separator whatever the current culture, matching
	/// what SplitSingles parses. Null or empty arrays give an empty string.
	/// </summary>
	public static string JoinSinglesFormatted(float[] array, char dlmt, string format)
	{
		#region migrated
		StringBuilder sb = new StringBuilder();
		if (array != null && array.Length != 0)
		{
			int nCount = array.Length;
			// encode the first one
			sb.Append(array[0].ToString(format, CultureInfo.InvariantCulture));
			// encode the rest appending a delimeter
			for (int i = 1; i < nCount; i++)
			{
				sb.Append(dlmt);
				sb.Append(array[i].ToString(format, CultureInfo.InvariantCulture));
			}
		}
		return sb.ToString();
		#endregion
	}

	/// <summary>
	/// Null or empty input returns null, not an empty array. A piece that fails to parse stays 0
	/// because the exception is swallowed, so "1;x;3" split on ';' gives {1, 0, 3}.
	/// </summary>
	public static float[] SplitSingles(string val, char dlmt)
	{
		#region migrated
		float[] retval = null;
		if (val != null && val.Length > 0)
		{
			string[] fel = val.Split(new char[] { dlmt });
			int len = fel.Length;
			retval = (float[])Array.CreateInstance(typeof(float), len);
			for (int i = 0; i < len; i++)
			{
				try
				{
					retval[i] = float.Parse(fel[i], CultureInfo.InvariantCulture);
				}
				catch { }
			}
		}
		return retval;
		#endregion
	}

	public static string JoinDoubles(double[] array, char dlmt)
	{
		// Round-trip format, as in JoinSingles, for SplitDoubles to read back.
		return JoinDoublesFormatted(array, dlmt, "r");
	}

	public static string JoinDoublesFormatted(double[] array, char dlmt, string format)
	{
		#region migrated
		StringBuilder sb = new StringBuilder();
		if (array != null && array.Length != 0)
		{
			int nCount = array.Length;
			// encode the first one
			sb.Append(array[0].ToString(format, CultureInfo.InvariantCulture));
			// encode the rest appending a delimeter
			for (int i = 1; i < nCount; i++)
			{
				sb.Append(dlmt);
				sb.Append(array[i].ToString(format, CultureInfo.InvariantCulture));
			}
		}
		return sb.ToString();
		#endregion
	}

	public static double[] SplitDoubles(string val, char dlmt)
	{
		double[] retValue = null;
		#region migrated
		if (val != null && val.Length > 0)
		{
			string[] fel = val.Split(new char[] { dlmt });
			int len = fel.Length;
			retValue = (double[])Array.CreateInstance(typeof(double), len);
			for (int i = 0; i < len; i++)
			{
				// TryParse writes 0 on failure, so bad pieces become 0 without an exception;
				// NumberStyles.Float allows white space, sign, decimal point and exponent but not
				// group separators.
				double.TryParse(fel[i], NumberStyles.Float, CultureInfo.InvariantCulture, out retValue[i]);
			}
		}
		#endregion
		return retValue;
	}

	/// <summary>
	/// Tests only the pointCount - 1 edges between consecutive array points. Returns true when
	/// every one puts (px, py) on the same side, judged by the sign of the cross product in num. A
	/// point exactly on an edge line gives sign 0, which matches only other zeros.
	/// </summary>
	public static bool AllCrossSignsEqual(int pointCount, PointF[] poly, float px, float py)
	{
		int next;
		int cur = 0;

		for (next = 0; next < pointCount - 1; next++)
		{
			float num = (poly[next].X * py + px * poly[next + 1].Y) + poly[next + 1].X * poly[next].Y - poly[next + 1].X * py - px * poly[next].Y - poly[next].X * poly[next + 1].Y;
			if (next == 0)
			{
				cur = Math.Sign(num);
			}
			else if (cur != Math.Sign(num))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsPointInPolygon(int num, PointF[] poly2, float px, float py)
	{
		#region migrated
		// Fewer than three vertices cannot enclose an area.
		if (num < 3)
			return false;
		if (num > 4)
		{
			// A repeated closing vertex is dropped; a zero-length edge could never pass the
			// crossing test anyway, because its two Y values are equal.
			if (poly2[0].X == poly2[num - 1].X && poly2[0].Y == poly2[num - 1].Y)
				num--;
		}
		int i, j = num - 1;
		bool inside_flag = false;

		// j trails i, so each pass examines edge (j, i), starting with the closing edge from the
		// last point to the first.
		for (i = 0; i < num; j = i++)
		{
			// The half-open test counts a vertex shared by two edges once and skips horizontal
			// edges, so the division below never has a zero denominator.
			if (((poly2[i].Y <= py) && (py < poly2[j].Y)) ||
				 ((poly2[j].Y <= py) && (py < poly2[i].Y)))
			{
				// X where the edge meets the horizontal line through py; each crossing right of px
				// flips the flag, and an odd count means inside. For square
				// (0,0),(4,0),(4,4),(0,4) and point (1,2), only the vertical edges qualify, at x =
				// 0 and x = 4, and only 4 > 1 counts: inside.
				if (px < (poly2[j].X - poly2[i].X) * (py - poly2[i].Y) / (poly2[j].Y - poly2[i].Y) + poly2[i].X)
					inside_flag = !inside_flag;
			}
		}
		return inside_flag;
		#endregion
	}

	// Distance from point (cx, cy) to segment [(lx, ly), (fx, fy)]
	public static double DistanceFromPointToSegment(double lx, double ly, double fx, double fy, double cx, double cy)
	{

		// Three cases: vertical, horizontal and sloped segment. Each either returns directly or
		// leaves the X and Y offsets to the nearest point in res and res0.
		double a, b, c, k, X, Y;





		double res = 0, res0;
		// The 1e-323 threshold only accepts subnormal-sized differences, so this acts as an exact
		// test for a vertical segment.
		if (Math.Abs(lx - fx) < 1e-323)
		{
			if (Math.Abs(ly - fy) < 1e-323)
			{
				// Both ends coincide: plain point-to-point distance.
				res = lx - cx;
				res0 = ly - cy;
			}
			else
			{
				// Vertical segment: the horizontal gap is the answer when cy lies within the Y
				// span; otherwise the Y offset goes to the nearer end. For segment (0,0)-(0,4) and
				// point (3,6): res = 3, res0 = min(6, 2) = 2, distance √13.
				res = Math.Abs(lx - cx);
				if (ly <= cy && cy <= fy || ly >= cy && cy >= fy)
					return res;// segment

				res0 = Math.Abs(ly - cy);
				cy = Math.Abs(fy - cy);

				if (cy < res0)
					res0 = cy;
			}
		}
		else if (Math.Abs(ly - fy) < 1e-323)
		{
			// Horizontal segment, mirroring the vertical case, with cx reused as scratch.
			res0 = Math.Abs(ly - cy);
			if (lx <= cx && cx <= fx || lx >= cx && cx >= fx)
				return res0;// segment
			res = Math.Abs(lx - cx);
			cx = Math.Abs(fx - cx);
			if (cx < res)
				res = cx;

		}
		else
		{

			// segment
			a = (fy - ly) / (fx - lx);
			// Line y = a·x + b through the segment; the perpendicular through (cx, cy) has slope k
			// and intercept c, and (X, Y) is the foot. a is nonzero because horizontal segments
			// took the branch above. For (0,0)-(4,4) and point (0,4): X = 2, Y = 2, distance √8.
			b = ly - a * lx;
			k = -1 / a;
			c = cy - k * cx;
			X = (c - b) / (a - k);
			Y = k * X + c;



			if (lx <= X && X <= fx || lx >= X && X >= fx)
			{
				res = X - cx;
				res0 = Y - cy;// segment
			}
			else
			{
				// The foot lies outside the segment, so the distance is to the nearer endpoint,
				// with a and X reused as scratch.
				res = lx - cx;
				res0 = ly - cy;
				a = Math.Sqrt(res * res + res0 * res0);
				res = fx - cx;
				res0 = fy - cy;
				X = Math.Sqrt(res * res + res0 * res0);
				if (a < X)
					X = a;
				return X;
			}

		}// endif
		return Math.Sqrt(res * res + res0 * res0);
	}

	public static Point[] GetCirclePoints(Point center, int beg_angle, int end_angle, int radius)
	{
		return GetArcPoints(center, beg_angle, end_angle, radius, radius, 15);
	}

	public static Point[] GetEllipsePoints(Point center, int beg_angle, int end_angle, int a, int b)
	{
		return GetArcPoints(center, beg_angle, end_angle, a, b, 15);
	}

	/// <summary>
	/// Returns integer polyline points for an elliptic arc with radii a on X and b on Y, stepping
	/// about minStep degrees, truncated toward zero. A partial arc starts with the center,
	/// outlining a pie slice; a whole turn omits it.
	/// </summary>
	public static Point[] GetArcPoints(Point center, int beg_angle, int end_angle, int a, int b, int minStep)
	{
		#region migrated
		// A non-positive step would divide by zero or reverse the count below.
		if (minStep <= 0)
			throw new System.ArgumentException(Localizer.GetString("Minimal angle should be positive"));

		bool isWhole = false;
		// Extra slots beyond count: 2 for a partial arc (center plus the end point) and 1 for a
		// whole ellipse.
		int shift = 2;

		if (beg_angle != end_angle)
		{
			// Spans that are whole turns, such as 90 to 450, become the full 0..360 sweep.
			if ((end_angle - beg_angle) % 360 == 0)
			{
				beg_angle = 0;
				end_angle = 360;
				isWhole = true;
				shift = 1;
			}
			else if (end_angle < beg_angle)
			{
				// Reversed ranges are swapped so the sweep always increases.
				int temp = end_angle;
				end_angle = beg_angle;
				beg_angle = temp;
			}
		}
		if (!isWhole)
			end_angle = beg_angle + (end_angle - beg_angle) % 360;
		// A span of 90 with minStep 15 gives 6 steps: 7 arc points plus the center, 8 slots.
		int count = (end_angle - beg_angle) / minStep;
		// Equal angles, or spans shorter than minStep, still get one step.
		if (count == 0)
			count = 1;
		Point[] points = (Point[])Array.CreateInstance(typeof(Point), count + shift);

		double degreeAngle, curAngle;

		degreeAngle = (double)(end_angle - beg_angle) / (double)count;

		int index = 0;
		if (!isWhole)
		{
			points[0] = center;
			index = 1;
		}
		// On an ellipse the parameter angle differs from the polar angle. Both ends are therefore
		// converted with m = a / b, so the arc ends lie on rays at the requested angles, and the
		// step is recomputed at no less than one degree.
		if (a != b)
		{
			double m = (double)a / (double)b;
			beg_angle = ChartMath.TruncateDouble(AdjustEllipseAngle(beg_angle * ChartMath.DegreesToRadiansFactor, m) * ChartMath.RadiansToDegreesFactor);
			end_angle = ChartMath.TruncateDouble(AdjustEllipseAngle(end_angle * ChartMath.DegreesToRadiansFactor, m) * ChartMath.RadiansToDegreesFactor);
			// Conversion can wrap past 360; adding 360 keeps the sweep increasing.
			if (end_angle < beg_angle)
				end_angle += 360;
			degreeAngle = (double)(end_angle - beg_angle) / (double)count;
			if (degreeAngle < 1)
				degreeAngle = 1;
		}
		for (curAngle = beg_angle; curAngle <= end_angle; curAngle += degreeAngle)
		{
			// Stops writing once the array is full, whatever the accumulated angle.
			if (index >= points.Length)
				break;
			points[index].X = center.X + ChartMath.TruncateDouble(a * Math.Cos(curAngle * ChartMath.DegreesToRadiansFactor));
			points[index].Y = center.Y + ChartMath.TruncateDouble(b * Math.Sin(curAngle * ChartMath.DegreesToRadiansFactor));
			index++;
		}

		// If accumulation left the final slot empty, it receives the exact end-angle point.
		if (index == points.Length - 1)
		{
			points[index].X = center.X + ChartMath.TruncateDouble(a * Math.Cos(end_angle * ChartMath.DegreesToRadiansFactor));
			points[index].Y = center.Y + ChartMath.TruncateDouble(b * Math.Sin(end_angle * ChartMath.DegreesToRadiansFactor));
		}
		#endregion
		return points;
	}

	/// <summary>
	/// Maps polar angle fAng (radians) to the ellipse parameter t with tan t = m·tan fAng after
	/// normalizing into [0, 2π]. Atan returns only (-π/2, π/2), so second and third quadrants add π
	/// and negative results add 2π, keeping t in fAng's quadrant. For m = 2 and fAng = 45°, t =
	/// atan 2 ≈ 63.4°.
	/// </summary>
	static double AdjustEllipseAngle(double fAng, double m)
	{

		while (fAng < 0)
			fAng += (Math.PI * 2);
		while (fAng > Math.PI * 2)
			fAng -= (Math.PI * 2);

		double ResultAngle = Math.Atan(m * Math.Tan(fAng));
		if (fAng > Math.PI / 2 && fAng <= 3 * Math.PI / 2)
			ResultAngle += Math.PI;
		if (ResultAngle < 0)
			ResultAngle += 2 * Math.PI;
		return ResultAngle;
	}

	public static double Clamp(double src, double low, double high)
	{
		// low is tested first; a NaN src fails both comparisons and comes back unchanged.
		if (src < low)
			return low;
		if (src > high)
			return high;
		return src;
	}
	public static float ClampSingle(float src, float low, float high)
	{
		if (src < low)
			return low;
		if (src > high)
			return high;
		return src;
	}

	public static Font LimitFontSize(Font f)
	{
		// Fonts over 10000 units are replaced by a size-10000 copy and the original is disposed,
		// so callers must use only the returned font.
		if (f == null || f.Size <= 10000)
			return f;
		Font tmpFont = new Font(f.FontFamily, 10000F, f.Style, f.Unit, f.GdiCharSet, f.GdiVerticalFont);
		f.Dispose();
		return tmpFont;
	}

	#endregion

	#region xlsadin
	/// <summary>
	/// Outcode for clipping: 1 left, 2 right, 4 below Bottom, 8 above Top, 0 inside or on the
	/// border. Each axis sets at most one bit.
	/// </summary>
	static int GetOutCode(RectangleF r, PointF p)
	{
		int rc = 0;
		if (p.X < r.Left)
			rc++;
		else if (p.X > r.Right)
			rc += 2;
		if (p.Y > r.Bottom)
			rc += 4;
		else if (p.Y < r.Top)
			rc += 8;
		return rc;
	}



	/// <summary>
	/// Clips segment pts[0]–pts[1] to r and returns the visible part, possibly with ends swapped,
	/// or null. Each pass moves the outside end onto the boundary of its lowest set bit, using
	/// slope k for vertical boundaries and inverse slope q for horizontal ones.
	/// </summary>
	public static PointF[] ClipSegment(RectangleF r, PointF[] pts)
	{
		float k = 0;
		float q = 0;
		float t;
		bool ft = false;
		PointF p1 = pts[0];
		PointF p2 = pts[1];
		int n, n1, n2;
		n1 = GetOutCode(r, p1);
		n2 = GetOutCode(r, p2);
		// The do-while runs five passes: two boundary moves per end plus the pass that detects
		// acceptance; exhausting them returns null.
		n = 4;//iterations count
		// find out k, q, swap points if it is necessary

		float dx = p2.X - p1.X, dy = p2.Y - p1.Y;

		// A degenerate segment with equal ends is returned unchanged if inside, otherwise null.
		if (dx != 0)
			k = dy / dx;
		else if (dy == 0)
		{
			if (n1 == 0 && n2 == 0)
				// point in the rectangle, return original points
				return new PointF[] { p1, p2 };
			return null;
		}


		// When dy is 0, q stays 0 but is never used: both ends share Y, so any top or bottom bit
		// is on both and rejects them; likewise k when dx is 0.
		if (dy != 0)
			q = dx / dy;


		do
		{
			// check for all points out in one direction or in rectangle
			if ((n1 & n2) > 0)
				break;
			if ((n1 == 0) && (n2 == 0))
			{
				ft = true;
				break;
			}
			// The move step below always adjusts p1, so the ends are swapped to put the outside
			// one there.
			if (n1 == 0)
			{
				// p1 is inside, swap points
				int m = n1; n1 = n2; n2 = m;

				t = p1.X; p1.X = p2.X; p2.X = t;
				t = p1.Y; p1.Y = p2.Y; p2.Y = t;
			}

			// One boundary per pass; a point beyond a corner moves twice. For r = (0,0,10,10), p1
			// = (-5,5), p2 = (5,5): k = 0, p1 moves to (0,5), its code becomes 0, and the next
			// pass accepts.
			if ((n1 & 1) > 0)
			{
				// check left bound
				p1.Y = p1.Y + k * (r.Left - p1.X);
				p1.X = r.Left;
			}
			else if ((n1 & 2) > 0)
			{
				// check right bound
				p1.Y = p1.Y + k * (r.Right - p1.X);
				p1.X = r.Right;
			}
			else if ((n1 & 4) > 0)
			{
				// check bottom bound
				p1.X = p1.X + q * (r.Bottom - p1.Y);
				p1.Y = r.Bottom;
			}
			else if ((n1 & 8) > 0)
			{
				// check top bound
				p1.X = p1.X + q * (r.Top - p1.Y);
				p1.Y = r.Top;

			}
			// recompute the region code of p1

			n1 = GetOutCode(r, p1);
		}
		while (--n >= 0);
		// ft is set only on acceptance; rejection or running out of passes gives null.
		if (ft)
			return new PointF[] { p1, p2 };

		return null;
	}
	/// <summary>
	/// Same codes as the PointF overload, for double coordinates.
	/// </summary>
	static int GetOutCode(RectangleF r, double x, double y)
	{
		int rc = 0;
		if (x < r.Left)
			rc++;
		else if (x > r.Right)
			rc += 2;
		if (y > r.Bottom)
			rc += 4;
		else if (y < r.Top)
			rc += 8;
		return rc;
	}

	/// <summary>
	/// Double-precision ClipSegment that writes the clipped ends back through the ref arguments and
	/// returns whether any part is visible. On false the arguments keep their input values; on true
	/// the ends may be swapped.
	/// </summary>
	public static bool ClipSegmentInPlace(RectangleF r, ref double x1, ref double y1, ref double x2, ref double y2)
	{
		double k = 0;
		double q = 0;
		double t;
		bool ft = false;
		bool res;
		double p1x = x1;
		double p1y = y1;
		double p2x = x2;
		double p2y = y2;
		int n, n1, n2;
		n1 = GetOutCode(r, p1x, p1y);
		n2 = GetOutCode(r, p2x, p2y);
		n = 4;//iterations count
		// find out k, q, swap points if it is necessary

		double dx = p2x - p1x, dy = p2y - p1y;

		if (dx != 0)
			k = dy / dx;
		else if (dy == 0)
		{
			if (n1 == 0 && n2 == 0)
			{
				// point in the rectangle, return original points
				x1 = p1x;
				y1 = p1y;
				x2 = p2x;
				y2 = p2y;
				return true;
			}
			return false;
		}


		if (dy != 0)
			q = dx / dy;


		do
		{
			// check for all points out in one direction or in rectangle
			if ((n1 & n2) > 0)
				break;
			if ((n1 == 0) && (n2 == 0))
			{
				ft = true;
				break;
			}
			if (n1 == 0)
			{
				// p1 is inside, swap points
				int m = n1; n1 = n2; n2 = m;

				t = p1x; p1x = p2x; p2x = t;
				t = p1y; p1y = p2y; p2y = t;
			}

			if ((n1 & 1) > 0)
			{
				// check left bound
				p1y = p1y + k * (r.Left - p1x);
				p1x = r.Left;
			}
			else if ((n1 & 2) > 0)
			{
				// check right bound
				p1y = p1y + k * (r.Right - p1x);
				p1x = r.Right;
			}
			else if ((n1 & 4) > 0)
			{
				// check bottom bound
				p1x = p1x + q * (r.Bottom - p1y);
				p1y = r.Bottom;
			}
			else if ((n1 & 8) > 0)
			{
				// check top bound
				p1x = p1x + q * (r.Top - p1y);
				p1y = r.Top;

			}
			// recompute the region code of p1

			n1 = GetOutCode(r, p1x, p1y);
		}
		while (--n >= 0);
		if (ft)
		{
			x1 = p1x;
			y1 = p1y;
			x2 = p2x;
			y2 = p2y;
			res = true;
		}
		else
			res = false;
		return res;
	}


	#endregion


	/// <summary>
	/// Searches range for index of nearest element which is less than value.
	/// If such element not found returns 0.
	/// </summary>
	public static int FindLowerIndex(double[] range, double value)
	{
		// range must be non-empty and ascending. Walks left from the search result to the first
		// element strictly below value: {1,3,5,7} with 5 lands on index 2, then steps to 1.
		int res = BinarySearchIndex(range, value);
		while (!(range[res] < value) && res != 0)
			res--;
		return res;
	}

	/// <summary>
	/// Searches range for index of nearest element which is greater than value.
	/// If such element not found returns the last index.
	/// </summary>
	public static int FindUpperIndex(double[] range, double value)
	{
		// Walks right from the search result to the first element strictly greater: {1,3,5,7} with
		// 5 lands on 2 and returns 3.
		int res = BinarySearchIndex(range, value);
		while (!(range[res] > value) && res != range.Length - 1)
			res++;

		return res;
	}

	/// <summary>
	/// Returns index of the implicit nearest value in range.
	/// </summary>
	public static int BinarySearchIndex(double[] range, double value)
	{
		// Binary search on an ascending array. A miss returns the last probed index, which sits
		// beside the insertion point on either side: {1,3,5,7} with 4 probes 1, then 2, and
		// returns 2. FindLowerIndex and FindUpperIndex correct this by walking.
		int lo = 0, hi = range.Length - 1;
		int i = 0;
		while (lo <= hi)
		{
			i = (lo + hi) >> 1;
			if (value == range[i])
				return i;
			if (value < range[i])
				hi = i - 1;
			else
				lo = i + 1;
		}
		return i;
	}

	public static void DrawRoundedRectangle(Graphics g, Brush brush, Pen pen, RectangleF bounds, int radius)
	{
		// The outline runs clockwise from the top-left corner: quarter arcs of diameter 2·radius
		// joined by straight edges. It is filled, drawn or both with antialiasing, and a null
		// brush or pen skips that step.
		GraphicsPath path = new GraphicsPath();
		int dia = radius * 2;
		path.AddArc(bounds.Left, bounds.Top, dia, dia, 180, 90);
		path.AddLine(bounds.Left + radius, bounds.Top, bounds.Right - radius, bounds.Top);
		path.AddArc(bounds.Right - dia, bounds.Top, dia, dia, 270, 90);
		path.AddLine(bounds.Right, bounds.Top + radius, bounds.Right, bounds.Bottom - radius);
		path.AddArc(bounds.Right - dia, bounds.Bottom - dia, dia, dia, 0, 90);
		path.AddLine(bounds.Right - radius, bounds.Bottom, bounds.Left + radius, bounds.Bottom);
		path.AddArc(bounds.Left, bounds.Bottom - dia, dia, dia, 90, 90);
		path.AddLine(bounds.Left, bounds.Bottom - radius, bounds.Left, bounds.Top + radius);
		SmoothingMode oldMode = g.SmoothingMode;
		g.SmoothingMode = SmoothingMode.AntiAlias;
		if (brush != null)
			g.FillPath(brush, path);
		if (pen != null)
			g.DrawPath(pen, path);
		// Restores the caller's smoothing mode; only the path is disposed here, while brush and
		// pen stay with the caller.
		g.SmoothingMode = oldMode;
		path.Dispose();
	}

	public static void KeepFormInWorkingArea(Control ctrl, Form f)
	{
		// Left and top are checked before right and bottom, so a form larger than the working area
		// ends aligned to the right or bottom edge, with its left or top off-screen.
		Rectangle screenArea = Screen.GetWorkingArea(ctrl);
		if (f.Location.X < screenArea.Left)
			f.Location = new System.Drawing.Point(screenArea.Left, f.Location.Y);
		if (f.Location.X + f.Size.Width > screenArea.Right)
			f.Location = new System.Drawing.Point(screenArea.Right - f.Size.Width, f.Location.Y);
		if (f.Location.Y < screenArea.Top)
			f.Location = new System.Drawing.Point(f.Location.X, screenArea.Top);
		if (f.Location.Y + f.Size.Height > screenArea.Bottom)
			f.Location = new System.Drawing.Point(f.Location.X, screenArea.Bottom - f.Size.Height);
	}

	public static void PositionFormBelowControl(Control ctrl, Form form)
	{
		if (ctrl != null)
		{
			// Places the form under the control's bottom-left corner in screen coordinates and
			// nudges it horizontally into the working area. If it would run off the bottom, it
			// flips above the control, its bottom touching the control's top.
			form.Location = ctrl.PointToScreen(new System.Drawing.Point(0, ctrl.Height));
			Rectangle screenArea = Screen.GetWorkingArea(ctrl);
			if (form.Location.X < screenArea.Left)
				form.Location = new System.Drawing.Point(screenArea.Left, form.Location.Y);
			if (form.Location.X + form.Size.Width > screenArea.Right)
				form.Location = new System.Drawing.Point(screenArea.Right - form.Size.Width, form.Location.Y);
			if (form.Location.Y + form.Size.Height > screenArea.Bottom)
			{
				System.Drawing.Point ptParent = ctrl.PointToScreen(new System.Drawing.Point(0, 0));
				form.Location = new System.Drawing.Point(form.Location.X, ptParent.Y - form.Size.Height);
			}
		}
	}

	public static Brush CreateGradientBrush(Color color1, Color color2, Rectangle bounds, C1.Win.C1Themes.Shared.C1MapGradientStyle gradient)
	{
		System.Drawing.Point start = System.Drawing.Point.Empty;
		System.Drawing.Point end = System.Drawing.Point.Empty;

		// Empty colors and bounds of 1 pixel or less in either dimension give null; otherwise the
		// caller owns, and must dispose, the returned brush.
		if (color1.IsEmpty || color2.IsEmpty || bounds.Width <= 1 || bounds.Height <= 1)
			return null;
		switch (gradient)
		{
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Horizontal:
				start.X = bounds.Left;
				start.Y = bounds.Top;
				end.X = bounds.Right;
				end.Y = bounds.Top;
				break;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Vertical:
				start.X = bounds.Left;
				start.Y = bounds.Top;
				end.X = bounds.Left;
				end.Y = bounds.Bottom;
				break;
			// Bottom-left to top-right.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Diagonal:
				start.X = bounds.Left;
				start.Y = bounds.Bottom;
				end.X = bounds.Right;
				end.Y = bounds.Top;
				break;
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalBack:
				start.X = bounds.Left;
				start.Y = bounds.Top;
				end.X = bounds.Right;
				end.Y = bounds.Bottom;
				break;
			// An ellipse of the box's aspect ratio, with all four corners inside. For 200×100:
			// aspect² = 4, xRad = √(10000 + 4·2500) + 1 = 142, yRad = √(10000/4 + 2500) + 1 = 71.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.Radial:
				int centerX = (bounds.Left + bounds.Right) / 2;
				int centerY = (bounds.Top + bounds.Bottom) / 2;
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				double aspect = (double)((double)bounds.Width / (double)bounds.Height);
				aspect *= aspect;

				double w2 = (bounds.Width / 2);
				double w22 = w2 * w2;
				double h2 = (bounds.Height / 2);
				h2 *= h2;

				int xRad = (int)Math.Sqrt(w22 + aspect * h2) + 1;
				int yRad = (int)Math.Sqrt(w22 / aspect + h2) + 1;

				path.AddEllipse(centerX - xRad, centerY - yRad, xRad * 2, yRad * 2);
				System.Drawing.Drawing2D.PathGradientBrush brush3 = new System.Drawing.Drawing2D.PathGradientBrush(path);
				brush3.CenterPoint = new PointF(centerX, centerY);
				brush3.CenterColor = color1;
				brush3.SurroundColors = new Color[] { color2 };
				return brush3;

			// Rectangle corners form the path, with color1 at the center fading to color2 at every
			// corner.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.FromCenter:
				System.Drawing.Drawing2D.PathGradientBrush brush2 =
					new System.Drawing.Drawing2D.PathGradientBrush(new Point[] {
						new Point(bounds.Left, bounds.Top),
						new Point(bounds.Left, bounds.Bottom),
						new Point(bounds.Right, bounds.Bottom),
						new Point(bounds.Right, bounds.Top)});
				brush2.CenterPoint = new PointF((bounds.Left + bounds.Right) / 2, (bounds.Top + bounds.Bottom) / 2);
				brush2.CenterColor = color1;
				brush2.SurroundColors = new Color[] { color2, color2, color2, color2 };
				return brush2;

			// Six points, with color1 at the left and right midpoints, giving a color1 band along
			// the horizontal midline fading to color2 at top and bottom.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.VerticalCenter:
				int ymid = (bounds.Top + bounds.Bottom) / 2;
				System.Drawing.Drawing2D.PathGradientBrush brush3v =
					new System.Drawing.Drawing2D.PathGradientBrush(new Point[] {
						new Point(bounds.Left, bounds.Top),
						new Point(bounds.Left, ymid),
						new Point(bounds.Left, bounds.Bottom),
						new Point(bounds.Right, bounds.Bottom),
						new Point(bounds.Right, ymid),
						new Point(bounds.Right, bounds.Top)});
				brush3v.CenterColor = color1;
				brush3v.SurroundColors = new Color[] { color2, color1, color2, color2, color1, color2 };
				return brush3v;
			// Six points, with color1 at the top and bottom midpoints, giving a vertical color1
			// band fading to color2 toward the sides.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.HorizontalCenter:
				int xmid = (bounds.Left + bounds.Right) / 2;
				System.Drawing.Drawing2D.PathGradientBrush brush3h =
					new System.Drawing.Drawing2D.PathGradientBrush(new Point[] {
						new Point(bounds.Left, bounds.Top),
						new Point(bounds.Left, bounds.Bottom),
						new Point(xmid, bounds.Bottom),
						new Point(bounds.Right, bounds.Bottom),
						new Point(bounds.Right, bounds.Top),
						new Point(xmid, bounds.Top)});
				brush3h.CenterColor = color1;
				brush3h.SurroundColors = new Color[] { color2, color2, color1, color2, color2, color1 };
				return brush3h;
			// color1 at the top-left and bottom-right corners, giving a color1 band along that
			// diagonal.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalCenter:
				System.Drawing.Drawing2D.PathGradientBrush brushCenter =
					new System.Drawing.Drawing2D.PathGradientBrush(new Point[] {
						new Point(bounds.Left, bounds.Top),
						new Point(bounds.Left, bounds.Bottom),
						new Point(bounds.Right, bounds.Bottom),
						new Point(bounds.Right, bounds.Top)});
				brushCenter.CenterColor = color1;
				brushCenter.SurroundColors = new Color[] { color1, color2, color1, color2 };
				return brushCenter;
			// color1 at the bottom-left and top-right corners, the opposite diagonal.
			case C1.Win.C1Themes.Shared.C1MapGradientStyle.DiagonalBackCenter:
				System.Drawing.Drawing2D.PathGradientBrush brushCenter2 =
					new System.Drawing.Drawing2D.PathGradientBrush(new Point[] {
						new Point(bounds.Left, bounds.Top),
						new Point(bounds.Left, bounds.Bottom),
						new Point(bounds.Right, bounds.Bottom),
						new Point(bounds.Right, bounds.Top)});
				brushCenter2.CenterColor = color1;
				brushCenter2.SurroundColors = new Color[] { color2, color1, color2, color1 };
				return brushCenter2;
			default:
				return null;
		}
		// Reached only by the four linear styles, which set start and end above.
		return new System.Drawing.Drawing2D.LinearGradientBrush(start, end, color1, color2);
	}

}
