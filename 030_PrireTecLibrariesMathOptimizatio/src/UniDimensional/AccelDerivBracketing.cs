using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// AccelDerivBracketing -- First Derivative Acceleration Bracketing Algorithm.

/**
 * Bracketing algorithm with acceleration step and derivative.
 *<P>
 * EXPENSE:
 *<P>
 * Each step needs one call to the function and one call to the first
 * derivative.
 */
public class AccelDerivBracketing : BracketingAlgorithm
{
   /**
    * Finds the initial bracket.
    *<P>
    * The method uses the derivative information to detemine the direction
    * of improvement. On a plateau the step is tripled; if the function
    * changes too steeply in that direction, the step is divided by 3.
    *
    * @param x Starting search point.
    * @param f Parameterized real-valued function that also implements
    * <code>Derivative</code> interface.
    * @param mindist The minimum distance between bracket points and
    * the direction to travel.
    *
    * @return The initial bracket. This bracket should be passed
    * to the <code>bracketUnidir</code> or <code>bracketBidir</code>
    * methods to finish the bracketing procedure. <code>null</code>
    * is returned if the step reaches infinity.
    *
    * @see #bracketUnidir
    * @see #bracketBidir
    */
    protected internal override Bracket find_initial(double x,
                                                     UniDimensionalFunction f,
                                                     double mindist)
    {
        var sf = new SafeFunction(f);
        var br = new Bracket();

        double step = 0,
               step1 = 1;
        double x2,
               g1, g2,
               dg1, dg2;
        double lvl = 100;
        // Reaching a relative step of 1e14 means the step size works at double precision. This
        // also puts a lower bound on how far the step may shrink later on.
        double xEpsilon = System.Math.Abs(x) / 1e14;
        if (x == (x + mindist))
        {
            if (mindist >= 0) mindist = xEpsilon;
            else mindist = -xEpsilon;
        }

        double dist = mindist;
        g1 = sf.f(x);
        br.a = x;
        br.voldg = g1;
        // dg2 holds the derivative at the start point and is never updated in the loop. The
        // direction therefore comes from x first, and from x2 only when f'(x) is zero.
        dg2 = sf.fd(x);

        for (; ; )
        {
            step = 1;
            x2 = x + step * dist;
            if (Double.IsInfinity(x2))
                return null;
            g2 = sf.f(x2);
            dg1 = sf.fd(x2);
            double dir;
            // The step moves downhill by the derivative's sign. If f'(x) and f'(x2) are both zero,
            // the step is tripled and the loop tries again.
            if (dg2 < 0) dir = 1;
            else if (dg2 > 0) dir = -1;
            else if (dg1 < 0) dir = 1;
            else if (dg1 > 0) dir = -1;
            else
            {
                // On a flat derivative the loop has no other way to end except by reaching
                // infinity, because it only grows dist.
                dist *= 3;
                continue;
            }

            // Equal, huge values are taken to mean a saturated or plateau region, so the step is
            // tripled to leave it.
            if (g2 == g1 && g2 >= 1e14)
                dist *= 3;
            else if (dir * (g2 - g1) > 0
                     && (dir * (g2 - g1) / System.Math.Abs(g1)) > lvl
                     && System.Math.Abs(dist) > 3 * xEpsilon)
                dist /= 3;
            else break;
        }
        // x2 is computed with step = 1, so x + dist is the same point whose value g2 is stored as
        // oldg.
        br.b = x + dist;
        br.oldg = g2;
        return br;
    }

    /**
     * Expands the bracket.
     *<P>
     * Given the initial bracket made of points <b><code>a</code></b> and
     * <b><code>b</code></b> with function values
     * <code>f(a)</code> and <code>f(b)</code>, the method expands the
     * bracket while the derivative and the function values still point
     * further in the direction of improvement:
     *<ul>
     *<li>towards a <b><em>minimum</em></b> when <code>extreme_type == +1</code>,
     *<li>towards a <b><em>maximum</em></b> when <code>extreme_type == -1</code>
     *</ul>
     *<P>
     * The expanding point undergoes the following transformation on each
     * step: the multiplier of the initial distance <code>b - a</code> is
     * multiplied by <code>bparam</code>.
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
        /*
         * Save some useful stuff from the initial bracket
         */
        double x1 = br.a;
        double x2 = br.b;
        double dist = x2 - x1;
        double alpha;
        double g2 = br.voldg;
        double g3 = br.oldg;
        // The derivative at b drives the loop. Expansion continues only while it still points
        // further in the improving direction.
        double d2 = sf.fd(x2);
        double bpar = 0;
        double B = 1;

        // The check needs f(a) to be no worse than f(b) in the requested sense, or the exception
        // is thrown. A zero difference is allowed here, unlike in AccelBracketing.
        if ((g2 - g3) * extreme_type >= 0)
        {
            // The multipliers run bparam, bparam², and so on. If the loop never runs, bpar stays 0
            // and B stays 1, which gives b = a and c = the initial b.
            for (alpha = bparam;
                 (extreme_type * d2 < 0)
                 && (extreme_type * (g3 - g2) <= 0);
                 alpha *= bparam)
            {
                B = alpha;
                // bpar is the previous multiplier, so the middle point is the last point before
                // the newest one.
                bpar = alpha / bparam;
                x2 = x1 + alpha * dist;
                // The oldg that is returned is the value at the previous expansion point. It is
                // not f at the returned b unless the loop ran exactly once.
                g2 = g3;
                if (x2 == Double.PositiveInfinity)
                    return null;
                g3 = sf.f(x2);
                double dg2 = d2;
                d2 = sf.fd(x2);
            }
            br.a = x1;
            br.b = x1 + bpar * dist;
            br.c = x1 + B * dist;
            br.g = g3;
            br.oldg = g2;
        }
        else
        {
            throw new UniDimensionalException("AccelDerivBracketing: "
                                              + "extreme_type is inconsistent with the given direction\n"
                                              + "\textreme_type = " + extreme_type
                                              + " a = " + x1
                                              + " b = " + (x1 + dist)
                                              + " f(a) = " + sf.f(x1)
                                              + " f(b) = " + sf.f(x1 + dist));
        }
        return br;
    }
}
