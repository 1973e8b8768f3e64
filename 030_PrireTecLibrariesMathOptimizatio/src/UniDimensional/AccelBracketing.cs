using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// AccelBracketing -- Bracketing Algorithm with Acceleration Step.
/**
* Bracketing algorithm with acceleration step.
*<P>
* EXPENSE:
*<P>
* Finding the initial bracket needs two function evaluations per
* attempt. Each expansion step needs one function evaluation.
*/
public class AccelBracketing : BracketingAlgorithm
{

   /**
    * Finds the initial bracket.
    *<P>
    * The method computes function values at the starting search
    * point and at the point one step away in the direction of the supplied
    * initial step distance. The step is doubled until the two function
    * values differ.
    *
    * @param x Starting search point.
    * @param f Parameterized real-valued function.
    * @param mindist The minimum distance between bracket points and
    * the direction to travel.
    *
    * @return The initial bracket. <code>null</code> is returned if
    * the step reaches infinity.
    *
    * @see #bracketUnidir
    * @see #bracketBidir
    */

    protected internal override Bracket find_initial(double x, UniDimensionalFunction f, double mindist)
    {
        var sf = new SafeFunction(f);
        var br = new Bracket();

        double x2 = 0.0;
        do
        {
            // If mindist is lost in rounding against x, x2 would equal x and the loop would never
            // see two different values. The fallback step is |x|/1e14 in the requested direction.
            // At x = 0 this step is still zero.
            if (x + mindist == x)
            {
                if (mindist >= 0)
                {
                    x2 = x + System.Math.Abs(x) / 1e14;
                }
                else
                {
                    x2 = x - System.Math.Abs(x) / 1e14;
                }
            }
            else
            {
                x2 = x + mindist;
            }
            double alpha = 1;
            // f(x) is evaluated again on every pass even though x never changes, so each attempt
            // costs two evaluations.
            br.voldg = sf.f(x);
            // A step that has doubled up to infinity ends the search with null instead of
            // evaluating f there.
            if (Double.IsInfinity(x2))
            {
                return null;
            }
            br.oldg = sf.f(x2);
            // Doubling the distance walks off a plateau. For example, a mindist of 1e-3 tries
            // steps of 1e-3, 2e-3, 4e-3 and so on until the two values differ.
            mindist *= 2;
        }
        while (br.voldg == br.oldg);

        br.a = x;
        br.b = x2;
        return br;
    }

   /**
    * Expands the bracket.
    *<P>
    * Given the initial bracket made of points <b><code>a</code></b> and
    * <b><code>b</code></b> with function values
    * <code>f(a)</code> and <code>f(b)</code>, the method expands the
    * bracket until
    *<ul>
    *<li><code>f(a) > f(b) < f(c)</code> when <code>extreme_type == +1</code>
    *	(we are looking for <b><em>minimum</em></b>),
    *<li><code>f(a) < f(b) > f(c)</code> when <code>extreme_type == -1</code>
    *	(we are looking for <b><em>maximum</em></b>)
    *</ul>
    *<P>
    * The first expanding point is placed at <code>bparam</code> times the
    * initial distance; afterwards the multiplier starts at 3 and grows by
    * <code>bparam</code> on each step.
    *
    * @param br The initial bracket whose values at <b><code>a</code></b> and
    * <b><code>b</code></b> point to the direction of improvement.
    * @param f A <code>UniDimensionalFunction</code> f
    * @param bparam The expansion rate
    * @param extreme_type +1 when looking for a minimum, -1 when looking
    * for a maximum.
    *
    * @return A <code>Bracket</code> that brackets the desired minimum or
    * maximum, or <code>null</code> if the expansion reaches infinity.
    */

    protected internal override Bracket extend(Bracket br, UniDimensionalFunction f, double bparam, int extreme_type)
    {
        var sf = new SafeFunction(f);
        /*Save the initial bracket*/
        double x0 = br.a;
        double x2 = br.b;
        double dist = x2 - x0;
        double x1 = x0;
        double x3;
        bool inited = false;

		// Inside the loop a, b and c are kept as multiples of dist measured from x0. They are
		// turned back into coordinates only after the loop.
		br.a = 0;
		br.b = 1;
		br.c = bparam;

        // The first trial point is at bparam times the initial distance. With bparam = 2 and dist
        // = 1 it is x0 + 2.
        x3 = x1 + bparam * dist;
        br.g = sf.f(x3);
        // The expansion only makes sense if f(b) has improved on f(a) in the requested sense.
        // Otherwise the direction and the extreme type disagree.
        if ((br.oldg - br.voldg) * extreme_type < 0)
        {
            double alpha = 3.0;
            // Expansion continues while the new point is no worse than b. It stops as soon as f(c)
            // turns back, which closes the bracket.
            while ((br.g - br.oldg) * extreme_type <= 0)
            {
                // The multipliers shift left by one place. For example, with bparam = 2 the
                // sequence is (0,1,2), then (1,2,3), then (2,3,6), then (3,6,12).
                br.a = br.b;
				br.b = br.c;
				br.c = alpha;
                x3 = x1 + alpha * dist;
                br.voldg = br.oldg;
                br.oldg = br.g;
                if (Double.IsInfinity(x3))
                {
                    return null;
                }
                br.g = sf.f(x3);
                alpha *= bparam;
            }
        }
        else
        {
            throw new UniDimensionalException("AccelBracketing: "
                                              + "extreme_type is inconsistent with the given direction\n"
                                              + "\\n\textreme_type = " + extreme_type
                                              + " a = " + x1
                                              + " b = " + (x1 + dist)
                                              + " f(a) = " + sf.f(x1)
                                              + " f(b) = " + sf.f(x1 + dist));
        }
        // Here the multipliers become coordinates again. With x0 = 5, dist = 0.5 and multipliers
        // (1,2,3), the points are 5.5, 6 and 6.5.
        br.a = x0 + br.a * dist;
        br.b = x0 + br.b * dist;
		br.c = x0 + br.c * dist;
        return br;
    }

}
