using System;
using C1.Win.C1Chart;

internal class ArrayStatistics
{
	#region Mean
	/// <summary>
	/// Fetches the series' values by this array's index and converts its Hole to double, so only
	/// elements different from that hole are averaged.
	/// </summary>
	public static double ChartAverage(ChartDataArray arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException("arr");
		}

		double[] ar1 = arr.Series.DataArrays.GetArray(arr.ArrayIndex);

		double hole = ToDouble(arr.Hole);

		return AverageExcluding(ar1, hole);
	}

	/// <summary>
	/// Sums and counts only elements not equal to hole, so holes affect neither numerator nor
	/// divisor; e.g. {1, hole, 3} gives 4/2 = 2. Throws for a null or empty array, and again when
	/// every element is a hole, since cnt stays 0. A NaN hole matches nothing, because NaN != NaN
	/// is always true, so nothing is skipped.
	/// </summary>
	public static double AverageExcluding(double[] arr, double hole)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
	
		// summation of elements is calculated with double:
		double dret = 0;
		int l = arr.Length;
		int cnt = 0;
		for (int i = 0; i < l; i++)
		{
			double val = arr[i];
			if(val != hole)
			{
				dret += val;
				cnt++;
			}
		}
        if (cnt == 0)
        {
            throw new ArgumentException();
        }
        return dret / cnt;
	}

	/// <summary>
	/// Divides the total by the full length; e.g. {1, 2, 6} gives 9/3 = 3.
	/// </summary>
	public static double Average(double[] arr)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
		
		// summation of elements is calculated with double:
		double dret = 0;
		int l = arr.Length;
		for (int i = 0; i < l; i++)
		{
			dret += arr[i];
		}
		return dret / l;
	}

	public static double ArrayAverage(Array arr)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}

		// summation of elements is calculated with double:
		double dret = 0;
		int l = arr.Length;
		for (int i = 0; i < l; i++)
		{
			dret += ToDouble(arr.GetValue(i));
		}
		return dret / l;
	}
	#endregion

	#region Min
	/// <summary>
	/// Same lookup as ChartAverage, then the smallest element that is not the hole.
	/// </summary>
	public static double ChartMinExcluding(ChartDataArray arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException("arr");
		}
		
		double[] ar1 = arr.Series.DataArrays.GetArray(arr.ArrayIndex);

		double hole = ToDouble(arr.Hole);

		return MinExcluding(ar1, hole);
	}



	/// <summary>
	/// Starts from Double.MaxValue rather than the first element, because the first element may be
	/// a hole; if every element is a hole the result is Double.MaxValue itself.
	/// </summary>
	public static double MinExcluding(double[] arr, double hole)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}

		double ret = System.Double.MaxValue;
		int l = arr.Length;
		for (int i = 0; i < l; i++)
		{
			double val = arr[i];
			if (val != hole && val < ret)
			{
				ret = val;
			}
		}
		return ret;
	}

    /// <summary>
    /// Seeds with the first element and scans from index 1, which is valid because empty input is
    /// rejected above.
    /// </summary>
    public static double Min(double[] arr)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }

        double ret = arr[0];
        int l = arr.Length;
        for (int i = 1; i < l; i++)
        {
            double val = arr[i];
            if (val < ret)
            {
                ret = val;
            }
        }
        return ret;
    }

    public static double ArrayMin(Array arr)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }

        double ret = ToDouble(arr.GetValue(0));
        int l = arr.Length;
        for (int i = 1; i < l; i++)
        {
            double val = ToDouble(arr.GetValue(i));
            if (val < ret)
            {
                ret = val;
            }
        }
        return ret;
    }
	#endregion

	#region Max
	public static double ChartMaxExcluding(ChartDataArray arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException("arr");
		}
		
		double[] ar1 = arr.Series.DataArrays.GetArray(arr.ArrayIndex);

		double hole = ToDouble(arr.Hole);

		return MaxExcluding(ar1, hole);
	}

	/// <summary>
	/// Mirror of MinExcluding: starts at Double.MinValue, the most negative double, which is
	/// returned when every element is a hole.
	/// </summary>
	public static double MaxExcluding(double[] arr, double hole)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}

		double ret = System.Double.MinValue;
		int l = arr.Length;
		for (int i = 0; i < l; i++)
		{
			double val = arr[i];
			if (val != hole && val > ret)
			{
				ret = val;
			}
		}
		return ret;
	}

    public static double Max(double[] arr)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }

        double ret = arr[0];
        int l = arr.Length;
        for (int i = 1; i < l; i++)
        {
            double val = arr[i];
            if (val > ret)
            {
                ret = val;
            }
        }
        return ret;
    }

    public static double ArrayMax(Array arr)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }

        double ret = ToDouble(arr.GetValue(0));
        int l = arr.Length;
        for (int i = 1; i < l; i++)
        {
            double val = ToDouble(arr.GetValue(i));
            if (val > ret)
            {
                ret = val;
            }
        }
        return ret;
    }
	#endregion

	#region Variance
	public static double ChartVariance(ChartDataArray arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException("arr");
		}
		
		double[] ar1 = arr.Series.DataArrays.GetArray(arr.ArrayIndex);

		double hole =ToDouble(arr.Hole);

		return VarianceExcluding(ar1, hole);
	}

    public static double Variance(double[] arr)
    {
        return VarianceAgainst(arr, null);
    }

	/// <summary>
	/// Sample variance: squared deviations summed and divided by n - 1. With exps null the
	/// deviation is from the array mean, e.g. {1, 2, 3} has mean 2, squares 1 + 0 + 1 = 2, result
	/// 2/2 = 1. With exps given, each element is compared to the expected value at the same index,
	/// and the lengths must match or ArgumentException is thrown.
	/// </summary>
	public static double VarianceAgainst(double[] arr, double[] exps)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
        if (exps != null && arr.Length != exps.Length)
        {
            throw new ArgumentException();
        }
        double exp = 0;
        if (exps == null)
        {
            exp = Average(arr);
        }
		double ret = 0;
		int l = arr.Length;
        double e = 0;
		for (int i = 0; i < l; i++)
		{
            if (exps != null)
            {
                exp = exps[i];
            }
            e = exp - arr[i];
			ret += e * e;
		}
		ret /= l - 1;
		return ret;
	}

    public static double VarianceExcluding(double[] arr, double hole)
    {
        return VarianceExcludingAgainst(arr, null, hole);
    }

	/// <summary>
	/// Holes are skipped both in the mean, via AverageExcluding, which throws when all elements are
	/// holes, and in the sum. exps is indexed in step with arr, so an expected value at a hole's
	/// position is ignored.
	/// </summary>
	public static double VarianceExcludingAgainst(double[] arr, double[] exps, double hole)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
		if (exps != null && arr.Length != exps.Length)
        {
            throw new ArgumentException();
        }
        double exp = 0;
        if (exps == null)
        {
            exp = ArrayStatistics.AverageExcluding(arr, hole);
        }
        int cnt = 0;
        double ret = 0;
		int l = arr.Length;
        double e = 0;
		for (int i = 0; i < l; i++)
		{
            if (arr[i] != hole)
            {
                if (exps != null)
                {
                    exp = exps[i];
                }
                e = exp - arr[i];
                ret += e * e;
                cnt++;
            }
		}
		// The divisor counts only the elements that are not holes. Example:
		// {2, hole, 6} has mean 4 and gives (4+4)/1 = 8.
		ret /= cnt - 1;
		return ret;
	}

    public static double ArrayVariance(Array arr)
    {
        return ArrayVarianceAgainst(arr, null);
    }

    public static double ArrayVarianceAgainst(Array arr, Array exps)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }
        if (exps != null && arr.Length != exps.Length)
        {
            throw new ArgumentException();
        }
        double exp = 0;
        if (exps == null)
        {
            exp = ArrayAverage(arr);
        }
        double ret = 0;
        int l = arr.Length;
        double e = 0;
        for (int i = 0; i < l; i++)
        {
            if (exps != null)
            {
                exp = ToDouble(exps.GetValue(i));
            }
            e = exp - ToDouble(arr.GetValue(i));
            ret += e * e;
        }
        ret /= l - 1;
        return ret;
    }
	#endregion

    #region Standard Deviation
	public static double ChartStdDev(ChartDataArray arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException("arr");
		}
		
		double[] ar1 = arr.Series.DataArrays.GetArray(arr.ArrayIndex);

		double hole =ToDouble(arr.Hole);

		return StdDevExcluding(ar1, hole);
	}

	public static double StdDev(double[] arr)
	{
		return StdDevAgainst(arr, null);
	}

    /// <summary>
    /// Square root of VarianceAgainst; e.g. {1, 2, 3} gives sqrt(1) = 1.
    /// </summary>
    public static double StdDevAgainst(double[] arr, double[] exps)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
		return System.Math.Sqrt(VarianceAgainst(arr, exps));
	}

	public static double StdDevExcluding(double[] arr, double hole)
	{
		return StdDevExcludingAgainst(arr, null, hole);
	}

	public static double StdDevExcludingAgainst(double[] arr, double[] exps, double hole)
	{
		if (arr == null || arr.Length == 0)
		{
			throw new ArgumentException();
		}
		return System.Math.Sqrt(VarianceExcludingAgainst(arr, exps, hole));
	}

    public static double ArrayStdDev(Array arr)
    {
        return ArrayStdDevAgainst(arr, null);
    }

    public static double ArrayStdDevAgainst(Array arr, Array exps)
    {
        if (arr == null || arr.Length == 0)
        {
            throw new ArgumentException();
        }
        return System.Math.Sqrt(ArrayVarianceAgainst(arr, exps));
    }

	#endregion

	#region Utils
	private static double ToDouble(object o)
	{
		return System.Convert.ToDouble(o);
	}
	#endregion

	#region Linear Regression

	/// <summary>
	/// uses linear regression to find a formula that better estimates all one's
	/// data values.  This is accomplished by finding the parameters that
	/// minimize the squared error for each estimate.
	/// </summary>
	public static double LinearSlope(Array x, Array y)
	{
		// FitLinear needs ref targets for the means, so locals are supplied and their values
		// discarded.
		double cx = 0, cy = 0; // hack: for no parameters
		return FitLinear(x, y, ref cx, ref cy);
	}

	// least-squares fit of y = m * x + b; returns the slope m,
	// cx and cy receive the means of x and y
	public static double FitLinear(Array x, Array y, ref double cx, ref double cy)
	{
		if (x == null || x.Length == 0)
		{
			throw new ArgumentException();
		}
		if (y == null || x.Length != y.Length)
		{
			throw new ArgumentException();
		}

		int n = x.Length;
		double sumx = 0, sumy = 0, sumx2 = 0, sumxy = 0;

		for (int i=0; i<n; i++) 
		{
			double dx = ToDouble(x.GetValue(i));
			double dy = ToDouble(y.GetValue(i));

			sumx += dx;
			sumy += dy;
			sumx2 += dx * dx;
			sumxy += dx * dy;
		}

		// calculate slope
		double denom = n*sumx2 - sumx*sumx;
		// denom equals n times the sum of squared deviations of x from its mean, so in exact
		// arithmetic it is zero exactly when all x are equal, including a single point; e.g. x =
		// {5, 5} gives 2*50 - 100 = 0.
		if (denom == 0)
		{ // singular matrix.can't solve.
			throw new ArgumentException(Localizer.GetString("Solution does not exist."));
		}

		// Example: x = {1, 2, 3}, y = {2, 4, 7} gives sums 6, 13, 14 and 31, denom 3*14 - 36 = 6,
		// and m = (93 - 78)/6 = 2.5.
		double m = (double)(n*sumxy - sumx*sumy) / denom;

		// The means are written only after the denominator check, so when it throws, cx and cy
		// keep the caller's values.
		cx = sumx / n;
		cy = sumy / n;

		return m;
	}

	// intercept of the least-squares line through the means
	public static double LinearIntercept(Array x, Array y)
	{
		double cx = 0, cy = 0; // hack: for no parameters
		double m = FitLinear(x, y, ref cx, ref cy);

		// The least-squares line passes through (mean x, mean y), so the intercept follows from
		// the slope; with the FitLinear example, 13/3 - 2.5*2 = -2/3.
		return cy - m*cx;
	}

	/// <summary>
	/// Squared Pearson correlation computed from one pass of sums, independent of FitLinear.
	/// Example: x = {1, 2, 3}, y = {2, 4, 6} gives num = 84 - 72 = 12 and denominator 6 * 24 = 144,
	/// so the result is 144/144 = 1 for a perfect line.
	/// </summary>
	public static double LinearRSquared(Array x, Array y)
	{
		if (x == null || x.Length == 0)
		{
			throw new ArgumentException();
		}
		if (y == null || x.Length != y.Length)
		{
			throw new ArgumentException();
		}
		
		int n = x.Length;
		double sumx = 0, sumy = 0, sumx2 = 0, sumy2 = 0, sumxy = 0;
		for (int i=0; i<n; i++)
		{
			double dx = ToDouble(x.GetValue(i));
			double dy = ToDouble(y.GetValue(i));

			sumx += dx;
			sumy += dy;
			sumx2 += dx * dx;
			sumy2 += dy * dy;
			sumxy += dx * dy;
		}
		// calculate correlation
		double num = (n * sumxy - sumx * sumy);
		return num * num / ((n * sumx2 - sumx * sumx) * (n * sumy2 - sumy * sumy));
	}
	#endregion
}
