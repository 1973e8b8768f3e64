/*
 * Refines a bracket by repeatedly fitting a parabola through a, b and c and moving to its vertex.
 * Each new point replaces a or c, or becomes the new middle, depending on which side of b it lies
 * and whether it improves on fb. The loop stops when the bracket width is within tol or after
 * maxiter steps. It then returns the last vertex, or 0 if maxiter is below 1.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	public class ParabolicIterativeLocate : LocateAlgorithm
	{
		public virtual double locate(Bracket br, UniDimensionalFunction f, double tol, int maxiter)
		{
			SafeFunction fu = new SafeFunction(f);
			double a = br.a;
			double b = br.b;
			double c = br.c;
			double fa = br.voldg;
			double fb = br.oldg;
			double fc = br.g;
			double result = 0;
			
			double extremeType = br.extremeType();
			
			for (int i = 1; i <= maxiter; i++) 
			{
				
				double denom = fa * (c - b) + fb * (a - c) + fc * (b - a);
				double max;
				
				// A zero denominator means the three points are collinear and no vertex exists, so
				// the best of the three, chosen by extremeType, is returned.
				if (denom == 0) 
				{
					max = 0;
					if (extremeType == -1)
						max = System.Math.Min(fa, System.Math.Min(fb, fc));
					else
						max = System.Math.Max(fa, System.Math.Max(fb, fc));
					
					if (max == fa) 
					{
						return a;
					}
					else if (max == fb) 
					{
						return b;
					}
					else 
					{
						return c;
					}
				}
				// Vertex of the parabola through (a,fa), (b,fb) and (c,fc).
				result = 0.5 * (fa * (c * c - b * b) + fb * (a * a - c * c) + fc * (b * b - a * a)) / denom;
				double fx = fu.f(result);
				
				if (result <= b) 
				{
					if (extremeType * (fx - fb) >= 0) 
					{
						a = result; fa = fx;
					}
					else 
					{
						c = b; fc = fb;
						b = result; fb = fx;
					}
				}
				else 
				{
					if (extremeType * (fx - fb) >= 0) 
					{
						c = result; fc = fx;
					}
					else 
					{
						a = b; fa = fb;
						b = result; fb = fx;
					}
				}
				// The stopping width is |c - a|, the full bracket width, not the step size.
				double newtol = System.Math.Abs(c - a);
				
				if (newtol <= tol) 
				{
					break;
				}
			}
			return result;
		}
	}
}
