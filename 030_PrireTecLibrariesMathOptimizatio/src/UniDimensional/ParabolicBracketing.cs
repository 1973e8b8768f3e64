/*
 * Builds a three-point bracket around an extremum of a one-variable function. find_initial takes
 * two points, stepping away from x until the function values differ, and extend walks downhill
 * from them. extend uses parabolic extrapolation with golden-ratio fallback steps, and
 * extreme_type flips every comparison so the same code serves either direction. All evaluations go
 * through SafeFunction, which maps infinite results to finite extremes.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	public class ParabolicBracketing : BracketingAlgorithm
	{
		/// <summary>
		/// Returns |a| carrying the sign of b, with b = 0 counting as positive.
		/// </summary>
		virtual internal double s_sign(double a, double b)
		{
			if (b >= 0.0)
				return System.Math.Abs(a);
			else
				return - System.Math.Abs(a);
		}
		
		/// <summary>
		/// If the values at x and x1 match, mindist doubles and the step is retried. Example: x = 1
		/// and mindist = 0.1 try 1.1, then 1.2, then 1.4. The method returns null once x1 overflows
		/// to infinity.
		/// </summary>
		protected internal override Bracket find_initial(double x, UniDimensionalFunction f, double mindist)
		{
			SafeFunction fu = new SafeFunction(f);
			Bracket br = new Bracket(); //new bracket
			double x1 = 0.0;
			do 
			{
				//compute step size dependent on the step mindist
				if (x + mindist == x)
					if (mindist >= 0)
						x1 = x + System.Math.Abs(x) / 1E14; 
					else
						x1 = x - System.Math.Abs(x) / 1E14; 
				else 
					x1 = x + mindist;
				
				br.voldg = fu.f(x);
				if (double.IsInfinity(x1))
					return null;
				br.oldg = fu.f(x1);     // evaluate function f at bracket points
				mindist *= 2;       //enlarges step size
			} while(br.voldg == br.oldg);
			// The bracket holds a = x, b = x1, voldg = f(a) and oldg = f(b); c and g are filled in
			// by extend.
			br.a = x;
			br.b = x1;
			return br;
		}
		
		protected internal override Bracket extend(Bracket br, UniDimensionalFunction f, double bparam, int extreme_type)
		{
			SafeFunction fu = new SafeFunction(f);
			double numer, denom, dum, fs, gopt, ratio, g4, greek, uu, ulim;
			
			// extend requires that moving from a to b improves f in the extreme_type direction;
			// otherwise it throws.
			if ((br.oldg - br.voldg) * extreme_type < 0)
			{
				greek = 1.618034;
				ulim = 100;
				gopt = 1E-20;
				g4 = 1E200;
				
				double a = br.a;
				double b = br.b;
				double c = 0.0;
				double fa = br.voldg;
				double fb = br.oldg;
				double fc = 0.0;
				
				fa = fu.f(a);
				fb = fu.f(b);
				
				// The first guess for c is a golden-ratio step past b, in the direction from a to
				// b.
				c = b + greek * (b - a);
				fc = fu.f(c);
				
				// The loop runs while c is still better than b. It stops when fb is better than
				// fc, so b sits between two worse points.
				while (extreme_type * (fb - fc) > 0) 
				{
					
					dum = (b - a) * (extreme_type*(fb - fc));
					denom = (b - c) * (extreme_type*(fb - fa));
					numer = (b - c) * denom - (b - a) * dum;
					// The parabola denominator is clamped to a magnitude of at least 1e-20,
					// keeping its sign, to avoid dividing by zero.
					denom = 2 * s_sign(System.Math.Max(System.Math.Abs(denom - dum), gopt), denom - dum);
					uu = b - numer / denom;
					
					if (double.IsNaN(uu))
						return null;
					
					// ratio is the farthest point the parabolic step may reach, 100 current
					// intervals beyond c.
					ratio = b + ulim * (c - b);
					
					if (c > g4)
						return null;
					
					// The parabolic vertex uu lies between b and c; if it beats c or is worse than
					// b, a bracket is returned right away.
					if ((b - uu) * (uu - c) > 0) 
					{
						
						fs = fu.f(uu);
						if (extreme_type * (fs - fc) < 0) 
						{
							a = b;
							b = uu;
							fa = fb;
							fb = fs;
							
							br.a = a; br.b = b; br.c = c; br.voldg = fa; br.oldg = fb; br.g = fc;
							return br;
						}
						else if (extreme_type * (fs - fb) > 0) 
						{
							c = uu;
							fc = fs;
							br.a = a; br.b = b; br.c = c; br.voldg = fa; br.oldg = fb; br.g = fc;
							return br;
						}
						
						uu = c + greek * (c - b);
						fs = fu.f(uu);
					}
					else if ((c - uu) * (uu - ratio) > 0) 
					{
						
						fs = fu.f(uu);
						if (extreme_type * (fs - fc) < 0) 
						{
							b = c;
							c = uu;
							uu = c + greek * (c - b);
							fb = fc;
							fc = fs;
							fs = fu.f(uu);
						}
					}
					else if ((uu - ratio) * (ratio - c) > 0) 
					{
						uu = ratio;
						fs = fu.f(uu);
					}
					else 
					{
						uu = c + greek * (c - b);
						fs = fu.f(uu);
					}
					// The three points shift forward and the walk continues from b, c and the new
					// point.
					a = b; b = c; c = uu; fa = fb; fb = fc; fc = fs;
				}
				br.a = a; br.b = b; br.c = c; br.voldg = fa; br.oldg = fb; br.g = fc;
				return br;
			}
			else 
				throw new UniDimensionalException("ParabolicBracketing: extreme_type is inconsistent with the given direction\n\textreme_type = " + extreme_type);
		}
	}
}
