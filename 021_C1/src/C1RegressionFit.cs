using System;
using C1.Win.C1Chart;

/// <summary>
/// <b>CurveFitter</b> class implements a helper used to calculate the least squares fit of a data set.
/// </summary>
internal class CurveFitter
{
	#region Type definitions

	public enum FitKind { Polynomial, Exponential, Logarithmic, Power, Fourier };

	#endregion

	#region Implementation

	// Evaluate the basis functions for a polynomial fit, using X always
	private static void vd_lsq_setupBasisPoly(int n, int m, double[] X, double[,] A, bool X2only)
	{
		for (int i = 0; i < n; i++)
		{
			if (X2only)
			{
				A[i, 0] = X[i];
				if (m > 1) A[i, 1] = X[i] * X[i];
			}
			else
			{
				A[i, 0] = 1.0;
				A[i, 1] = X[i];
			}

			for (int j = 2; j < m; j++) A[i, j] = X[i] * A[i, j - 1];
		}
	}

	// Evaluate the basis functions for fourier fit, using X always
	private static void vd_lsq_setupBasisFourier(int n, int m, double[] X, double[,] A)
	{
		for (int i = 0; i < n; i++)
		{
			A[i, 0] = 1.0;
			if (1 < m)
			{
				A[i, 1] = Math.Cos(X[i]);
			}
			if (2 < m)
			{
				A[i, 2] = Math.Sin(X[i]);
			}
			// Columns pair up as cos(kx), sin(kx): j=3 gives cos 2x, j=4 gives sin 2x.
			for (int j = 3; j < m; j++)
			{
				int k = (j + 1) / 2;
				if ((j % 2) == 1)
					A[i, j] = Math.Cos(k * X[i]);
				else
					A[i, j] = Math.Sin(k * X[i]);
			}
		}
	}

	// Transform nominal x and y into logarithms for powerlaw fit
	private static double vd_lsq_transformEandP(int n, double[] X, double[] Y, double[] Xx, double[] Yy)
	{
		// The sign of the first y decides the sign for all; fitting runs on ln|y| and the sign is
		// returned as a factor.
		double sgn = (Y[0] < 0.0) ? -1 : 1;
		for (int i = 0; i < n; i++)
		{
			if (X[i] <= 0)
				throw new Exception(Localizer.GetString("Incompatible data: x values should be positive."));
			if (sgn * Y[i] <= 0.0)
				throw new Exception(Localizer.GetString("Incompatible data: y values must all have the same sign."));
			Xx[i] = Math.Log(X[i]);
			Yy[i] = Math.Log(sgn * Y[i]);
		}

		return sgn;
	}

	// Evaluate the basis functions for powerlaw fit
	private static void vd_lsq_setupBasisPower(int n, double[] X, double[,] A)
	{
		for (int i = 0; i < n; i++)
		{
			A[i, 0] = 1.0;
			A[i, 1] = X[i];
		}
	}

	// Transform nominal y into logarithms for exponential fit
	private static double vd_lsq_transformExp(int n, double[] X, double[] Y, double[] Xx, double[] Yy)
	{
		for (int i = 0; i < n; i++)
		{
			Xx[i] = X[i];
		}

		double sgn = (Y[0] < 0.0) ? -1 : 1;
		for (int i = 0; i < n; i++)
		{
			double w = sgn * Y[i];
			if (w <= 0.0)
				throw new Exception(Localizer.GetString("Incompatible data: for expo fit all Y values must have the same sign"));
			Yy[i] = Math.Log(w);
		}

		return sgn;
	}

	// Evaluate the basis functions for exponential fit
	private static void vd_lsq_setupBasisExp(int n, double[] X, double[,] A)
	{
		for (int i = 0; i < n; i++)
		{
			A[i, 0] = 1.0;
			A[i, 1] = X[i];
		}
	}

	// Transform nominal x into logarithms for log fit
	private static double vd_lsq_transformLog(int n, double[] X, double[] Y, double[] Xx, double[] Yy)
	{
		for (int i = 0; i < n; i++)
		{
			Yy[i] = Y[i];
		}

		// Uses the sign of the first x; the message mentions Y but x values are checked.
		double sgn = (X[0] < 0.0) ? -1 : 1;
		for (int i = 0; i < n; i++)
		{
			double w = sgn * X[i];
			if (w <= 0.0)
				throw new Exception(Localizer.GetString("Incompatible data: for log fit all Y values must have the same sign"));
			Xx[i] = Math.Log(w);
		}

		return sgn;
	}

	// Evaluate the basis functions for log fit
	private static void vd_lsq_setupBasisLog(int n, double[] X, double[,] A)
	{
		for (int i = 0; i < n; i++)
		{
			// Column order is ln x then 1, so the coefficients are [a, b] for y = a ln x + b.
			A[i, 0] = X[i];
			A[i, 1] = 1.0;
		}
	}

	// Check size and shape of data, clear the coefficients
	// and setup the matrix A for the given fit type
	private static void vd_lsq_check(int n, double[] X, double[] Y, int m, double[] Yfit, double[,] A, FitKind FitType, bool X2only)
	{
		if (n < 2)
			throw new Exception(Localizer.GetString("Incompatible data: Less than 2 data points"));

		if (m < 1)
			throw new Exception(Localizer.GetString("Incompatible data: Less than 1 coefficient in the fit"));

		// Needs at least as many points as terms, else the normal equations are singular.
		if (m > n)
			throw new Exception(Localizer.GetString("Incompatible data: Number of data points less than number of terms"));

		for (int i = 0; i < m; i++)
			Yfit[i] = 0.0;

		switch (FitType)
		{
			case FitKind.Polynomial:
				vd_lsq_setupBasisPoly(n, m, X, A, X2only);
				break;
			case FitKind.Power:
				vd_lsq_setupBasisPower(n, X, A);
				break;
			case FitKind.Exponential:
				vd_lsq_setupBasisExp(n, X, A);
				break;
			case FitKind.Logarithmic:
				vd_lsq_setupBasisLog(n, X, A);
				break;
			case FitKind.Fourier:
				vd_lsq_setupBasisFourier(n, m, X, A);
				break;
		}
	}

	// Form normal equations by computing the upper triangular part
	// of [A b]^T [A b] where b is the vector of observations,
	// and AtA is a m-by-(m+1) matrix
	private static void vd_lsq_normaleqns(int n, int m, double[] Y, double[,] A, double[,] AtA)
	{
		// AtA[j, m] holds A^T y; the loop fills both triangles so the solver sees a full symmetric
		// matrix.
		for (int j = 0; j < m; j++)
		{
			double p = 0.0;
			for (int i = 0; i < n; i++) p += Y[i] * A[i, j];
			AtA[j, m] = p;
			for (int k = j; k < m; k++)
			{
				p = 0.0;
				for (int i = 0; i < n; i++) p += A[i, k] * A[i, j];
				AtA[k, j] = p;
				AtA[j, k] = p;
			}
		}
	}

	// solve system of linear equations of order m using
	// Gaussian elimination with partial pivoting.
	// The solution is returned in Yfit.
	private static void vd_lsq_linearsolve(int n, int m, double[,] A, double[] Y, double[] Yfit)
	{
		double[,] AtA = new double[m, m + 1];
		vd_lsq_normaleqns(n, m, Y, A, AtA);
		// An eps of zero rejects only exactly zero pivots.
		if (!LinearSolver.SolveGaussian(AtA, Yfit, 0.0))
			throw new Exception(Localizer.GetString("Incompatible data: No solution"));
	}

	// solve the least squares problem by orthogonalizing the columns of A
	// and back substitution in the packed triangular factor.
	// The solution is returned in Yfit.
	private static bool vd_lsq_chofactor(int n, int m, double[,] A, double[] Y, double[] Yfit)
	{
		if (n <= 0 || m <= 0)
			return false;

		bool singular;
		double w, x;
		double[] aj = new double[n];
		double[,] A_ = new double[n, m];
		double[] AA_ = new double[m * (m + 1) / 2];
		for (int i = 0; i < n; i++)
		{
			for (int j = 0; j < m; j++)
			{
				A_[i, j] = A[i, j];
			}
		}
		// AA_ is the packed upper triangle, m(m+1)/2 entries, e.g. 6 for m = 3, stored row by row.
		int idx = -1;
		singular = true;
		for (int j = 0; j < m; j++)
		{
			double sum = 0.0;
			for (int i = 0; i < n; i++)
			{
				w = aj[i] = A_[i, j];
				sum += w * w;
			}
			if (sum == 0.0)
			{
				// A zero column after orthogonalization means dependent columns; the flag name is
				// inverted, false meaning failure.
				singular = false;
				break;
			}

			AA_[++idx] = sum;
			w = 0.0;
			for (int i = 0; i < n; i++) w += aj[i] * Y[i];
			Yfit[j] = w;

			for (int k = j + 1; k < m; k++)
			{
				w = 0.0;
				for (int i = 0; i < n; i++)
					w += aj[i] * A_[i, k];

				AA_[++idx] = w;
				x = w / sum;
				for (int i = 0; i < n; i++)
				{
					A_[i, k] -= aj[i] * x;
				}
			}
		}

		if (singular)
		{
			int k = m + 1;
			int row = m;
			while (--row >= 0)
			{
				// Back substitution walks the packed rows from the last, idx pointing at each
				// row's diagonal.
				int offset = idx - row;
				w = Yfit[row];
				for (int j = row + 1; j < m; j++)
				{
					w -= AA_[j + offset] * Yfit[j];
				}
				Yfit[row] = w / AA_[idx];
				idx += row - k;
			}
		}
		return singular;
	}

	// make estimates of the standard deviation, and the sum of squares to data,
	// and the vector of residuals
	private static void vd_lsq_resids(int n, int m, double factor, double[] Y, double[] Yfit, double[,] A,
		double[] fit, double[] res, ref double sd, ref double ss, FitKind FitType)
	{
		double sum = 0.0;
		for (int i = 0; i < n; i++)
		{
			fit[i] = 0.0;
			for (int j = 0; j < m; j++)
			{
				fit[i] += Yfit[j] * A[i, j];
			}
			if (FitType == FitKind.Exponential || FitType == FitKind.Power)
			{
				// Power and exponential fits are in log space, so fitted values go back through
				// exp and the sign factor.
				fit[i] = factor * Math.Exp(fit[i]);
			}

			res[i] = Y[i] - fit[i];
			sum += res[i] * res[i];
		}

		ss = sum;
		// With as many terms as points the residuals vanish and n - m would be zero, so sd is set
		// to 0.
		if (n == m)
			sd = 0.0;
		else
			sd = Math.Sqrt(sum / (n - m));
	}

	/// <summary>
	/// Calculates the coefficients of the fit.
	/// </summary>
	/// <param name="n">number of data values</param>
	/// <param name="X">input data, x values</param>
	/// <param name="Y">input data, y values</param>
	/// <param name="m">number of coefficients of fit</param>
	/// <param name="Yfit">receives the coefficients of fit</param>
	/// <param name="FitType">type of the fit</param>
	/// <param name="noIntercept">if true, the first coefficient is taken from Yfit[0] and not calculated</param>
	public static void Fit(int n, double[] X, double[] Y, int m, double[] Yfit, FitKind FitType, bool noIntercept)
	{
		double sd = 0.0;
		double ss = 0.0;
		FitWithStatistics(n, X, Y, m, Yfit, FitType, null, null, ref sd, ref ss, noIntercept, false);
	}

	/// <summary>
	/// Calculates the coefficients of the fit and, if fit and residual are given, 
	/// the fitted values, the residuals, the standard deviation and the sum of squares.
	/// </summary>
	/// <param name="n">number of data values</param>
	/// <param name="X">input data, x values</param>
	/// <param name="Y">input data, y values</param>
	/// <param name="m">number of coefficients of fit</param>
	/// <param name="Yfit">receives the coefficients of fit</param>
	/// <param name="FitType">type of the fit</param>
	/// <param name="fit">receives the fitted values</param>
	/// <param name="residual">receives the residuals</param>
	/// <param name="sd">standard deviation of the fit</param>
	/// <param name="sum_squares">sum of squares of the residuals</param>
	/// <param name="noIntercept">if true, the first coefficient is taken from Yfit[0] and not calculated</param>
	/// <param name="useFactorization">if true, the system is solved by orthogonalization instead of normal equations</param>
	public static void FitWithStatistics(int n, double[] X, double[] Y, int m, double[] Yfit, FitKind FitType, double[] fit, double[] residual, ref double sd, ref double sum_squares, bool noIntercept, bool useFactorization)
	{
		double factor = 0.0;
		double[] Xx = X;
		double[] Yy = Y;
		if (FitType == FitKind.Exponential || FitType == FitKind.Logarithmic || FitType == FitKind.Power)
		{
			// These fits always have two terms, whatever m the caller passes.
			m = 2;
			Xx = new double[n];
			Yy = new double[n];
			switch (FitType)
			{
				case FitKind.Power:
					factor = vd_lsq_transformEandP(n, X, Y, Xx, Yy);
					break;
				case FitKind.Exponential:
					factor = vd_lsq_transformExp(n, X, Y, Xx, Yy);
					break;
				case FitKind.Logarithmic:
					factor = vd_lsq_transformLog(n, X, Y, Xx, Yy);
					break;
			}
		}

		if (noIntercept && FitType == FitKind.Polynomial)
		{
			// The fixed intercept is saved in factor and one term fewer is solved for.
			factor = Yfit[0];
			m--;
		}

		double[,] A = new double[n, m];
		vd_lsq_check(n, Xx, Yy, m, Yfit, A, FitType, noIntercept);
		if (useFactorization)
		{
			if (!vd_lsq_chofactor(n, m, A, Yy, Yfit))
				throw new Exception(Localizer.GetString("Incompatible data: No solution"));
		}
		else
		{
			vd_lsq_linearsolve(n, m, A, Yy, Yfit);
		}

		if (fit != null && residual != null)
		{
			vd_lsq_resids(n, m, factor, Y, Yfit, A, fit, residual, ref sd, ref sum_squares, FitType);
		}

		switch (FitType)
		{
			case FitKind.Power:
			case FitKind.Exponential:
				// The solved constant is ln|c|; converting restores c with its sign, e.g. ln 2
				// with sign -1 gives -2.
				Yfit[0] = factor * Math.Exp(Yfit[0]);
				break;
			case FitKind.Polynomial:
				if (noIntercept)
				{
					// Shifts the solved coefficients up one slot and puts the intercept back at
					// index 0.
					for (int i = Yfit.Length - 1; i > 0; i--)
					{
						Yfit[i] = Yfit[i - 1];
					}
					Yfit[0] = factor;
				}
				break;
		}
	}

	/// <summary>
	/// Calculates the value of the fitted function at x.
	/// </summary>
	public static double Evaluate(FitKind FitType, double[] coefficients, double x)
	{
		double y = 0.0;
		switch (FitType)
		{
			case FitKind.Polynomial:
				{
					double xp = 1.0;
					for (int i = 0; i < coefficients.Length; i++)
					{
						if (i > 0)
							xp *= x;
						y += coefficients[i] * xp;
					}
					break;
				}
			case FitKind.Power:
				y = coefficients[0] * Math.Pow(x, coefficients[1]);
				break;
			case FitKind.Exponential:
				y = coefficients[0] * Math.Exp(x * coefficients[1]);
				break;
			case FitKind.Logarithmic:
				// Logarithmic fits work on |x|, matching the sign flip used when fitting.
				if (x < 0.0)
					x = -x;
				y = coefficients[0] * Math.Log(x) + coefficients[1];
				break;
			case FitKind.Fourier:
				y = coefficients[0];
				for (int i = 1; i < coefficients.Length; i++)
				{
					int k = (i + 1) / 2;
					if ((i % 2) == 1)
						y += coefficients[i] * Math.Cos(k * x);
					else
						y += coefficients[i] * Math.Sin(k * x);
				}
				break;
		}
		return y;
	}

	#endregion
}

/// <summary>
/// <b>RegressionModel</b> class calculates the coefficients for the regression equation.
/// </summary>
internal class RegressionModel
{
	#region Type definitions

	/// <summary>
	/// Specifies the type of equations RegressionModel calculates. 
	/// </summary>
	public enum RegressionKind
	{
		/// <summary>
		/// Polynomial
		/// <para>
		/// Y = Coefficients[0] + Coefficients[1] * X + ... + Coefficients[(TermCount - 1)] * X^(TermCount - 1)
		/// </para>
		/// </summary>
		Polynomial,

		/// <summary>
		/// Exponential 
		/// <para>
		/// Y = Coefficients[0] * exp(Coefficients[1] * X)
		/// </para>
		/// </summary>
		Exponential,

		/// <summary>
		/// Logarithmic 
		/// <para>
		/// Y = a * ln X + b
		/// </para>
		/// </summary>
		Logarithmic,

		/// <summary>
		/// Power law
		/// <para>
		/// Y = Coefficients[0] * X ^ Coefficients[1]
		/// </para>
		/// </summary>
		Power,

		/// <summary>
		/// Fourier
		/// <para>
		/// Y = Coefficients[0] + Coefficients[1] * cos(X) + Coefficients[2] * sin(X) + Coefficients[3] * cos(2 * X) + ...
		/// </para>
		/// </summary>
		Fourier,

		/// <summary>
		/// Linear
		/// </summary>
		Linear,
	};

	#endregion

	#region ** fields

	private double[] x;
	private double[] y;
	private double[] fitParms;
	private RegressionKind _RegressionType;
	private bool _IsFitted;
	private bool _ForceIntercept;
	private double _FixedIntercept;

	#endregion

	#region Implementation
	internal void Invalidate()
	{
		_IsFitted = false;
	}

	private int _TermCount = 2;
	#endregion

	#region ** constructor
	public RegressionModel()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="RegressionModel"/> class.
	/// </summary>
	public RegressionModel(double[] x, double[] y, RegressionKind regressionType)
		: this(x, y, regressionType, 2)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="RegressionModel"/> class.
	/// </summary>
	public RegressionModel(double[] x, double[] y, RegressionKind regressionType, int termCount)
	{
		_RegressionType = regressionType;
		_TermCount = termCount;
		Fit(x, y, null);
	}
	#endregion

	#region ** properties

	/// <summary>
	/// Type of the regression.
	/// </summary>
	public RegressionKind RegressionType
	{
		get { return _RegressionType; }
		set 
		{
			if (_RegressionType != value)
			{
				_RegressionType = value;
				_IsFitted = false;
			}
		}
	}

	/// <summary>
	/// Number of terms of the regression.
	/// </summary>
	public int TermCount
	{
		get { return _TermCount; }
		set 
		{
			if (_TermCount != value)
			{
				_TermCount = value;
				_IsFitted = false;
			}
		}
	}

	/// <summary>
	/// Coefficients of the regression, null if they are not calculated.
	/// </summary>
	public double[] Coefficients
	{
		get 
		{
			if (!_IsFitted)
			{
				return null;
			}

			return fitParms; 
		}
	}

	/// <summary>
	/// True if Coefficients are calculated.
	/// </summary>
	public bool IsFitted
	{
		get { return _IsFitted; }
	}

	/// <summary>
	/// If true, the polynomial regression uses FixedIntercept as first coefficient.
	/// </summary>
	public bool ForceIntercept
	{
		get { return _ForceIntercept; }
		set
		{
			if (_ForceIntercept != value)
			{
				_ForceIntercept = value;
				_IsFitted = false;
			}
		}
	}

	/// <summary>
	/// Intercept used when ForceIntercept is true.
	/// </summary>
	public double FixedIntercept
	{
		get { return _FixedIntercept; }
		set
		{
			if (_FixedIntercept != value)
			{
				_FixedIntercept = value;
				_IsFitted = false;
			}
		}
	}

	#endregion

	#region other

	/// <summary>
	/// Calculates the coefficients for the regression equation
	/// </summary>
	/// <param name="x">X-array</param>
	/// <param name="y">Y-array</param>
	/// <param name="statistics">receives the regression statistics, may be null</param>
	public bool Fit(double[] x, double[] y, RegressionStatistics statistics)
	{
		_IsFitted = false;
		int N = x.Length;
		if (y.Length != N)
		{
			throw new ArgumentException(Localizer.GetString("x and y arrays must have the same length"));
		}

		try
		{
			// Arrays are kept by reference; y is copied before the fixed intercept is subtracted.
			this.x = x;
			this.y = y;

			if (fitParms == null || fitParms.Length != _TermCount)
			{
				fitParms = new double[_TermCount];
			}

			if (_RegressionType == RegressionKind.Polynomial && _ForceIntercept)
			{
				if (_FixedIntercept != 0)
				{
					this.y = (double[])y.Clone();
					for (int i = 0; i < this.y.Length; i++)
					{
						this.y[i] -= _FixedIntercept;
					}
				}
				// The intercept is placed first, where FitWithStatistics reads it.
				fitParms[0] = _FixedIntercept;
			}

			if (statistics != null)
			{
				double[] fit = new double[N];
				double[] res = new double[N];
				// Exponential, logarithmic and power fits always use two terms.
				int terms = 2;
				if (_RegressionType == RegressionKind.Fourier || _RegressionType == RegressionKind.Polynomial)
				{
					terms = _TermCount;
				}
				double sd = 0;
				double sse = 0;
				CurveFitter.FitWithStatistics(N, this.x, this.y, _TermCount, fitParms, (CurveFitter.FitKind)_RegressionType, fit, res, ref sd, ref sse, _ForceIntercept, false);
				statistics.CoeffArray = fitParms;
				statistics.SeyValue = sd;
				statistics.SseValue = sse;
				if (_RegressionType == RegressionKind.Polynomial && _ForceIntercept)
				{
					double sumYSquares = 0;
					statistics.SsrValue = 0;
					for (int i = 0; i < N; i++)
					{
						sumYSquares += this.y[i] * this.y[i];
						statistics.SsrValue += fit[i] * this.y[i];
					}
					// With a forced intercept R squared is measured against zero, not against the
					// mean.
					statistics.RsqValue = 1 - statistics.SseValue / sumYSquares;
					statistics.DfCount = N - terms + 1;
					statistics.FStatValue = statistics.SsrValue * statistics.DfCount / statistics.SseValue / (N - statistics.DfCount);
				}
				else
				{
					statistics.SsrValue = ArrayStatistics.Variance(fit) * (N - 1);
					statistics.DfCount = N - terms;
					statistics.FStatValue = statistics.SsrValue * statistics.DfCount / statistics.SseValue / (N - statistics.DfCount - 1);
					statistics.RsqValue = ArrayStatistics.LinearRSquared(this.y, fit);
				}
			}
			else
			{
				CurveFitter.Fit(N, this.x, this.y, _TermCount, fitParms, (CurveFitter.FitKind)_RegressionType, _ForceIntercept);
			}

			_IsFitted = true;
		}
		catch
		{
			_IsFitted = false;
		}

		return _IsFitted;
	}

	/// <summary>
	/// predicts the y values
	/// </summary>
	/// <param name="x"></param>
	/// <returns></returns>
	public double Predict(double x)
	{
		// Checks only that coefficients exist, not that the last fit succeeded.
		if (fitParms == null)
		{
			throw new Exception(Localizer.GetString("Regression coefficients are not calculated"));
		}

		return CurveFitter.Evaluate((CurveFitter.FitKind)_RegressionType, fitParms, x);
	}
	#endregion
}
