/*
 * Takes one parabolic interpolation step through the bracket points, and returns b instead of the
 * vertex when the vertex is worse than fb in the extremeType direction.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	public class ParabolicLocate:LocateAlgorithm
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
			double temp;
			
			double extremeType = br.extremeType();
			
			double denom = fa * (c - b) + fb * (a - c) + fc * (b - a);

			// Collinear points have no vertex, so the middle point b is returned.
			if (denom == 0)
				return b;
			
			temp = 0.5 * (fa * (c * c - b * b) + fb * (a * a - c * c) + fc * (b * b - a * a)) / denom;
			double fx = fu.f(temp);
			
			if ((fx - fb) * extremeType > 0)
			{
				temp = b;
				fx = fu.f(temp);
			}
			
			return temp;
		}
	}
}
