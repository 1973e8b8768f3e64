using System;

/// <summary>
/// Helper class to encapsulate the least square curve fitting routines
/// </summary>
internal class CurveFitSolver
{
	/// <summary>
	/// Constructor for the CurveFitSolver class
	/// </summary>
	internal CurveFitSolver()
	{
	}

	/// <summary>
	/// Method solves the 2 x 3 system for the linear least square fit
	/// Used by FitLine
	/// </summary>
	/// <param name="d">2D matrix to solve</param>
	/// <returns>Values of A0 and A1</returns>
	private static double[] SolveLinear(double[,] d)
	{
		double[,] dMatrix = d;
		// Cramer's rule on the 2x2 normal equations; when every valid point has the same X, or
		// none are valid, dDelta is 0 and the coefficients become NaN or infinity.
		double dDelta = ((dMatrix[0, 0] * dMatrix[1, 1]) - (dMatrix[0, 1] * dMatrix[1, 0]));
		double dA0 = ((dMatrix[0, 2] * dMatrix[1, 1]) - (dMatrix[0, 1] * dMatrix[1, 2])) / dDelta;
		double dA1 = ((dMatrix[0, 0] * dMatrix[1, 2]) - (dMatrix[0, 2] * dMatrix[1, 0])) / dDelta;
		double[] retVal = new double[2]{dA0, dA1};
		return retVal;
	}

	/// <summary>
	/// Method calculates the Delta for a 3 x 3 matrix
	/// Used by GaussMethod
	/// </summary>
	/// <param name="d">3 X 3 Matrix</param>
	/// <returns></returns>
	private static double Delta(double[,] d)
	{
		// The 3x3 determinant expanded along the first row.
		return d[0, 0] * (d[1, 1] * d[2, 2] - 
			d[1, 2] * d[2, 1]) - 
			d[0, 1] * (d[1, 0] * d[2, 2] -
			d[1, 2] * d[2, 0]) +
			d[0, 2] * (d[1, 0] * d[2, 1] -
			d[1, 1] * d[2, 0]);
	}

	/// <summary>
	/// Method for Exchanging 4th column with target column
	/// Used by GaussMethod
	/// </summary>
	/// <param name="a">3 X 4 array</param>
	/// <param name="i"></param>
	private static void ExchangeArrayValues(double[,] a, int i)
	{
		// Column 3 holds the right-hand side; swapping it into column i sets up Cramer's rule for
		// coefficient i.
		double dTemp = a[0, 3];
		a[0, 3] = a[0, i];
		a[0, i] = dTemp;
		dTemp = a[1, 3];
		a[1, 3] = a[1, i];
		a[1, i] = dTemp;
		dTemp = a[2, 3];
		a[2, 3] = a[2, i];
		a[2, i] = dTemp;
	}

	/// <summary>
	/// Gets minimum of Least Square method to get the value of 
	/// A0, A1, A2 in the equation
	/// y = A0 + A1x + A2x^2
	/// </summary>
	/// <param name="i">3 X 4 array</param>
	/// <returns>Value of A0, A1, A2</returns>
	private static double[] GaussMethod(double[,] i)
	{
		double[] arrayValues = new double[3];
		double[,] array = i;
		// Cramer's rule: each coefficient is the determinant with its column replaced by the
		// right-hand side, divided by the system determinant.
		double iDelta = Delta(array);
		int j = 0;
		ExchangeArrayValues(array, j);
		arrayValues[j] = Delta(array) / iDelta;
		// Swapping back restores the matrix before the next coefficient, so the input array is
		// unchanged at the end.
		ExchangeArrayValues(array, j);
		j = 1;
		ExchangeArrayValues(array, j);
		arrayValues[j] = Delta(array) / iDelta;
		ExchangeArrayValues(array, j);
		j = 2;
		ExchangeArrayValues(array, j);
		arrayValues[j] = Delta(array) / iDelta;
		ExchangeArrayValues(array, j);
		return arrayValues;
	}

	/// <summary>
	/// Checks to see if any of the points has NaN or Infinity. If that
	/// is the case then it doesnt take that point into account
	/// </summary>
	/// <param name="all"></param>
	/// <param name="p"></param>
	/// <returns></returns>
	private static bool IsValidPoint(double all,
		System.Drawing.PointF p)
	{
		double v = p.X;
		double h = p.Y;
		if (double.IsNaN(v) || double.IsNaN(h)) return false;
		if (double.IsInfinity(v) || double.IsInfinity(h)) return false;
		// Points with either coordinate equal to the all value are left out of the fit.
		if (v == all || h == all) return false;
		return true;
	}

	/// <summary>
	/// Gets the Least square fit for the series. The minimum is calculated
	/// based on the formula:
	/// y = A0 + A1x
	/// </summary>
	/// <param name="all"></param>
	/// <param name="p"></param>
	/// <returns></returns>
	internal static double[] FitLine(double all,
		System.Drawing.PointF[] p)
	{
		double[,] iArray2d = (double[,])Array.CreateInstance(
			typeof(double), 2, 3);
		iArray2d.Initialize();
		double dTX2 = 0, dTX = 0, dTY = 0, dT = 0, dTXY = 0;
		foreach (System.Drawing.PointF pF in p)
		{
			if (IsValidPoint(all, pF))
			{
				// These sums are the coefficients of the normal equations, for example dT = n and
				// dTXY = sum of x*y.
				dT += 1; 
				dTX += pF.X; 
				dTY += pF.Y;
				dTX2 += (pF.X * pF.X);
				dTXY += (pF.X * pF.Y);
			}
		}
		iArray2d[0, 0] = dT;
		iArray2d[0, 1] = dTX;
		iArray2d[0, 2] = dTY;
		iArray2d[1, 0] = dTX;
		iArray2d[1, 1] = dTX2;
		iArray2d[1, 2] = dTXY;
		return SolveLinear(iArray2d);
	}

	/// <summary>
	/// Gets the Least square fit for the series. The minimum is calculated
	/// based on the formula:
	/// y = A0 + A1x + A2x^2
	/// </summary>
	/// <param name="all"></param>
	/// <param name="p"></param>
	/// <returns></returns>
	internal static double[] FitQuadratic(double all, 
		System.Drawing.PointF[] p) 
	{
		double[,] dArray = (double[,])Array.CreateInstance(
			typeof(double), 3, 4);
		dArray.Initialize();
		foreach (System.Drawing.PointF pF in p)
		{
			if (IsValidPoint(all, pF))
			{
				// Powers are built up step by step: vX becomes x^2, then x^3, then x^4; vY becomes
				// xy, then x^2 y.
				double vX = pF.X, vY = pF.Y;
				dArray[0, 0] += 1;
				dArray[0, 3] += vY;
				vY *= vX;
				dArray[0, 1] += vX;
				vX *= vX;
				dArray[0, 2] += vX;
				dArray[1, 3] += vY;
				vY *= pF.X;
				vX *= pF.X; 
				dArray[1, 2] += vX;
				// The last step gives x^4 for the [2,2] sum.
				vX *= pF.X;
				dArray[2, 3] += vY; 
				dArray[2, 2] += vX;
			}
		}
		// The normal matrix is symmetric, so the lower entries are copied from sums already made;
		// [1,1] is the same sum of x^2 as [0,2].
		dArray[1, 0] = dArray[0, 1];
		dArray[2, 0] = dArray[0, 2];
		dArray[1, 1] = dArray[0, 2];
		dArray[2, 1] = dArray[1, 2];
		return GaussMethod(dArray);
	}

	/// <summary>
	/// The text is only built locally and is never returned or written out.
	/// </summary>
	internal static void FormatMatrix(string name, System.Drawing.Drawing2D.Matrix m)
	{
		string msg = name;
		float[] l = m.Elements;
		int len = l.GetLength(0);
		msg += "{ ";
		if (len > 0)
		{
			msg += l[0].ToString();
			for(int i = 1; i < len; i++)
				msg += ", " + l[i].ToString() ;
		}
		msg += " }";
	}
}
