using System;
using System.Collections.Generic;

namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
	public partial class MultiDimensionalSolver
	{
		private partial class MultiDimensionalSolverImplementation
		{
			/// <summary>
			/// Nelder-Mead search from initialPoint. The starting simplex is initialPoint and one
			/// vertex moved along each axis by a tenth of that coordinate (0.1 for a zero one); the
			/// search runs on amoeba's 1-based arrays through a ShiftedFunction, which also turns a
			/// maximum into a minimum. tolerance is amoeba's fractional tolerance.
			/// </summary>
			public virtual double[] nelderMead(ExtremumTypes extremumType, double[] initialPoint, double tolerance)
			{
				int n = f.GetNoDimensions();
				ShiftedFunction sf = new ShiftedFunction(n, initialPoint, getExtremumTypeSelector(extremumType), f);

				double[][] p = new double[n + 2][];
				double[] y = new double[n + 2];
				for (int i = 1; i <= n + 1; i++)
				{
					p[i] = new double[n + 1];
					for (int j = 1; j <= n; j++)
						p[i][j] = initialPoint[j - 1];
					if (i > 1)
					{
						double step = 0.1 * System.Math.Abs(initialPoint[i - 2]);
						p[i][i - 1] += step == 0 ? 0.1 : step;
					}
					y[i] = sf.GetValueAtVector(p[i]);
					if (double.IsNaN(y[i])) throw new InvalidMultiDimensionalFunctionException(y[i], p[i]);
				}
				p[0] = new double[n + 1];

				p = amoeba(p, y, n, tolerance, sf);

				double[] result = new double[n];
				Array.Copy(p[1], 1, result, 0, n);
				return result;
			}

			/// <summary>
			/// Moves the vertex ihi through the centroid of the others by the factor fac (-1
			/// reflects it, 2 reflects and expands, 0.5 contracts) and keeps the trial point when it
			/// is better than that vertex, updating the column sums. Arrays are 1-based as in amoeba.
			/// Returns the value at the trial point.
			/// </summary>
			private double amotry(double[][] p, double[] y, double[] psum, int ndim, MultiDimensionalFunction funk, int ihi, double fac)
			{
				double[] ptry = new double[ndim + 1];
				double fac1 = (1.0 - fac) / ndim;
				double fac2 = fac1 - fac;
				for (int j = 1; j <= ndim; j++)
					ptry[j] = psum[j] * fac1 - p[ihi][j] * fac2;

				double ytry = funk.GetValueAtVector(ptry);
				if (double.IsNaN(ytry)) throw new InvalidMultiDimensionalFunctionException(ytry, ptry);

				if (ytry < y[ihi])
				{
					y[ihi] = ytry;
					for (int j = 1; j <= ndim; j++)
					{
						psum[j] += ptry[j] - p[ihi][j];
						p[ihi][j] = ptry[j];
					}
				}
				return ytry;
			}

			/// <summary>
			/// Rosen's gradient projection for selector * f under the rows a[i]·x &gt;= b[i] and the
			/// simple bounds: bounds[k] == 0 makes bvalues[k] a lower limit of x[k], bounds[k] == 2
			/// an upper limit, any other value none. Each step goes down the gradient projected on
			/// the constraints that hold with equality (within projtol), as far as the first
			/// constraint met; where the projected gradient vanishes, a constraint whose multiplier
			/// is negative is released, and with none left the point is the answer, written to
			/// result. x must satisfy the constraints.
			/// </summary>
			private void rosen_linear(double extremumTypeSelector, double[] result, double[] x0, Gradient grad,
				double[][] a, double[] b, int N, int m, int[] bounds, double[] bvalues, int s, double projtol)
			{
				List<double[]> rows = new List<double[]>();
				List<double> rhs = new List<double>();
				for (int i = 0; i < m; i++)
				{
					rows.Add(a[i]);
					rhs.Add(b[i]);
				}
				for (int k = 0; k < s; k++)
				{
					if (bounds[k] != 0 && bounds[k] != 2)
						continue;
					double sign = bounds[k] == 0 ? 1 : -1;
					double[] row = new double[N];
					row[k] = sign;
					rows.Add(row);
					rhs.Add(sign * bvalues[k]);
				}
				double[][] A = rows.ToArray();
				double[] B = rhs.ToArray();
				int M = A.Length;

				double[] x = new double[N];
				Array.Copy(x0, x, N);
				if (!isInsideConstraints(x, A, B, N, M))
					throw new MultiDimensionalException("The initial point does not satisfy the constraints.");

				for (int iter = 0; ; iter++)
				{
					if (iter >= NMAX)
						throw new TooManyMultiDimensionalIterationsException(x);

					double[] g = grad.GetGradientAtVector(x);
					for (int j = 0; j < N; j++)
					{
						g[j] *= extremumTypeSelector;
						if (double.IsNaN(g[j])) throw new InvalidMultiDimensionalFunctionException(g, x);
					}

					List<int> active = new List<int>();
					for (int i = 0; i < M; i++)
						if (System.Math.Abs(scalarProduct(A[i], x, N) - B[i]) <= projtol * (1 + System.Math.Abs(B[i])))
							active.Add(i);

					double[] d;
					for (;;)
					{
						double[] u = projectGradient(A, active, g, N, out d);
						if (u == null)
						{
							active.RemoveAt(active.Count - 1);
							continue;
						}
						if (norm(d, N) > projtol)
							break;
						int drop = -1;
						for (int i = 0; i < u.Length; i++)
							if (u[i] < -projtol && (drop < 0 || u[i] < u[drop]))
								drop = i;
						if (drop < 0)
						{
							Array.Copy(x, result, N);
							return;
						}
						active.RemoveAt(drop);
					}

					double amax = double.PositiveInfinity;
					for (int i = 0; i < M; i++)
					{
						if (active.Contains(i))
							continue;
						double ad = scalarProduct(A[i], d, N);
						if (ad < 0)
							amax = System.Math.Min(amax, System.Math.Max(0, (B[i] - scalarProduct(A[i], x, N)) / ad));
					}

					double t = stepAlong(extremumTypeSelector, grad, x, d, N, amax);
					if (t * norm(d, N) <= 1e-12 * (1 + norm(x, N)) && t < amax)
					{
						Array.Copy(x, result, N);
						return;
					}
					for (int j = 0; j < N; j++)
						x[j] += t * d[j];
				}
			}

			/// <summary>
			/// d = -(g - Aᵀu), g projected on the planes of the active rows, where u solves
			/// (A Aᵀ) u = A g. Returns u, or null when the active rows are dependent.
			/// </summary>
			private double[] projectGradient(double[][] A, List<int> active, double[] g, int N, out double[] d)
			{
				int k = active.Count;
				double[][] S = new double[k][];
				double[] u = new double[k];
				for (int i = 0; i < k; i++)
				{
					S[i] = new double[k];
					for (int j = 0; j < k; j++)
						S[i][j] = scalarProduct(A[active[i]], A[active[j]], N);
					u[i] = scalarProduct(A[active[i]], g, N);
				}
				for (int c = 0; c < k; c++)
				{
					int piv = c;
					for (int r = c + 1; r < k; r++)
						if (System.Math.Abs(S[r][c]) > System.Math.Abs(S[piv][c])) piv = r;
					if (System.Math.Abs(S[piv][c]) < 1e-12)
					{
						d = null;
						return null;
					}
					double[] tr = S[c]; S[c] = S[piv]; S[piv] = tr;
					double tu = u[c]; u[c] = u[piv]; u[piv] = tu;
					for (int r = 0; r < k; r++)
					{
						if (r == c) continue;
						double q = S[r][c] / S[c][c];
						for (int j = c; j < k; j++) S[r][j] -= q * S[c][j];
						u[r] -= q * u[c];
					}
				}
				for (int i = 0; i < k; i++)
					u[i] /= S[i][i];

				d = new double[N];
				for (int j = 0; j < N; j++)
				{
					double v = g[j];
					for (int i = 0; i < k; i++)
						v -= u[i] * A[active[i]][j];
					d[j] = -v;
				}
				return u;
			}

			/// <summary>
			/// Golden-section search of selector * f(x + t d) for t in [0, amax]; with no limit the
			/// interval is first doubled until the value rises.
			/// </summary>
			private double stepAlong(double extremumTypeSelector, Gradient grad, double[] x, double[] d, int N, double amax)
			{
				Func<double, double> phi = t =>
				{
					double[] xt = new double[N];
					for (int j = 0; j < N; j++) xt[j] = x[j] + t * d[j];
					return extremumTypeSelector * grad.GetValueAtVector(xt);
				};
				double hi = amax;
				if (double.IsPositiveInfinity(hi))
				{
					hi = 1.0;
					for (int i = 0; i < 60 && phi(2 * hi) < phi(hi); i++)
						hi *= 2;
					hi *= 2;
				}
				double lo = 0, r = (System.Math.Sqrt(5) - 1) / 2;
				double c1 = hi - r * (hi - lo), c2 = lo + r * (hi - lo);
				double f1 = phi(c1), f2 = phi(c2);
				for (int i = 0; i < 200 && hi - lo > 1e-12 * (1 + hi); i++)
				{
					if (f1 < f2) { hi = c2; c2 = c1; f2 = f1; c1 = hi - r * (hi - lo); f1 = phi(c1); }
					else { lo = c1; c1 = c2; f1 = f2; c2 = lo + r * (hi - lo); f2 = phi(c2); }
				}
				double best = (lo + hi) / 2;
				if (!double.IsPositiveInfinity(amax) && phi(amax) <= phi(best))
					best = amax;
				return best;
			}
		}
	}
}
