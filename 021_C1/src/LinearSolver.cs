using System;

/// <summary>
/// <b>LinearSolver</b> class solves systems of linear equations.
/// </summary>
internal class LinearSolver
{
	// Solves the system given as the n-by-(n+1) augmented matrix a using
	// Gaussian elimination with partial pivoting.
	// Returns false if a pivot is not greater than eps in magnitude.
	public static bool SolveGaussian(double[,] a, double[] x, double eps)
	{
		int n = a.GetLength(0);
		if (x.Length < n || a.GetLength(1) < n + 1)
			throw new ArgumentException();

		bool solved = true;
		for (int i = 0; i < n; i++)
		{
			int pivot = i;
			double max = Math.Abs(a[i, i]);
			for (int r = i + 1; r < n; r++)
			{
				if (max < Math.Abs(a[r, i]))
				{
					max = Math.Abs(a[r, i]);
					pivot = r;
				}
			}

			// Partial pivoting takes the row with the largest magnitude in column i so the
			// division uses the biggest pivot.
			if (Math.Abs(max) > eps)
			{
				for (int c = i; c <= n; c++)
				{
					double t = a[i, c];
					a[i, c] = a[pivot, c];
					a[pivot, c] = t;
				}
				for (int r = i + 1; r < n; r++)
				{
					double factor = a[r, i] / a[i, i];
					a[r, i] = 0.0;
					for (int c = i + 1; c <= n; c++)
						a[r, c] -= factor * a[i, c];
				}
			}
			else
			{
				solved = false;
				break;
			}
		}

		if (solved)
		{
			// Back substitution on the upper triangular matrix; the right side sits in column n.
			for (int i = n - 1; i >= 0; i--)
			{
				x[i] = a[i, n];
				for (int c = i + 1; c < n; c++)
					x[i] -= a[i, c] * x[c];
				x[i] = x[i] / a[i, i];
			}
		}
		return solved;
	}
}
