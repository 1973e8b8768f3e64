using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	
	/// <summary> Locate algorithm implementation based on a golden section search.
	/// This method uses a bracket where the minimum/maximum occurs and iterates inside that
	/// bracket towards the minimum/maximum point, using only UniDimensionalFunction's
	/// GetValueAt function.
	/// 
	/// </summary>
	public class LinearLocate:LocateAlgorithm
	{
		
		public virtual double locate(Bracket br, UniDimensionalFunction f, double tol, int maxiter)
		{
			double eps;
			// eps is about 1.73e-4; it sets the relative part of the stopping test, which scales
			// with |b|.
			eps = System.Math.Sqrt(3e-8);
			
			double a, b, c, e, fx;
			int iter;
			
			
			a = br.a;
			c = br.c;
			b = br.b;
			fx = System.Double.NaN;
			try
			{
				// If the function throws, fx stays NaN; every comparison with NaN is false, so the
				// first probe then only shrinks the bracket and never moves b.
				fx = f.GetValueAt(b);
			}
			catch (System.Exception)
			{
			}
			// k is the bracket's extreme type; multiplying by k turns a search for a maximum into
			// the same "smaller is better" test used for a minimum.
			double k = br.extremeType();
			double val = System.Double.NaN;
			e = 0.0;
			// The loop runs while the bracket is wider than either the relative tolerance or the
			// absolute tol, so both must be met to stop, and it stops after at most maxiter steps.
			for (iter = 1; (System.Math.Abs(c - a) - eps * System.Math.Abs(b) > 0.0 || (System.Math.Abs(c - a) > tol)) &&
					iter <= maxiter; iter++)
			{
				// The probe goes into the larger of the two sub-intervals; 0.38197 is the
				// golden-section fraction, about 1 minus 0.61803.
				if (System.Math.Abs(b - a) > System.Math.Abs(c - b))
				{
					e = a + 0.38197E0 * (b - a);
					try
					{
						val = f.GetValueAt(e);
					}
					catch (System.Exception)
					{
					}
					// The probe is better than b, so the bracket becomes [a, b] with e as the new
					// middle; otherwise the probe becomes the new left end.
					if (k * (val - fx) < 0)
					{
						c = b;
						b = e;
						fx = val;
					}
					else
					{
						a = e;
					}
				}
				else
				{
					e = b + 0.38197E0 * (c - b);
					try
					{
						val = f.GetValueAt(e);
					}
					catch (System.Exception)
					{
					}
					if (k * (val - fx) < 0)
					{
						a = b;
						b = e;
						fx = val;
					}
					else
					{
						c = e;
					}
				}
			}
			
			// iter is maxiter+1 only when the tolerance test never passed, so the last probe point
			// is passed with the exception.
			if (iter > maxiter)
				throw new TooManyUniDimensionalIterationsException(e);
			
			// The result is the best point b found, which is the middle of the final bracket.
			return b;
		}
	}
}
