using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// BrentLocate -- Based on Brent algorithm with bracketing and
// Derivative-Free search.

/**
* Brent locating algorithm based on bracketing and using no derivative
* information.
*<P>
* See "Algorithms for Minimization Without Derivatives" by Richard P. Brent
* for additional references.
*<P>
* The algorithm fits a parabola through the three best points found so
* far and tries its extremum as the next point. The parabolic step is
* rejected if it falls outside of the bracket, is too close to either end
* of the bracket, or is larger than half of the step before last; in that
* case a golden section step is taken instead.
*<P>
* An algorithm that also uses the first derivative of the function can be
* found in {@link BrentDerivLocate}.
*<P>
* EXPENSE: 1 evaluation of the function per iteration.
*/
public class BrentLocate : LocateAlgorithm
{

    /*redefined sign */
    internal virtual double s_sign(double a, double b)
    {
        if (b >= 0)
        {
            return System.Math.Abs(a);
        }

        return -System.Math.Abs(a);
    }

    /**
    * Locates the minimum along a given bracket.
    *
    * @param br <code>Bracket</code> that contains the desired minimum.
    * Normally, <code>BracketingAlgorithm</code> classes should be employed
    * to obtain the bracket, even though it's possible to construct one based
    * on intuition.
    * @param f A <code>UniDimensionalFunction</code> function.
    * @param tol The stopping bracket width tolerance
    * @param maxiter The maximum number of iterations
    *
    * @return The location of the minimum
    *
    * @see BrentDerivLocate
    */
    public virtual double locate(Bracket br, UniDimensionalFunction f, double tol, int maxiter)
    {
        int ZEPS = 100;
        // This is the golden-section fraction (3 - √5)/2. Each fallback step goes that share of
        // the way into the larger part of the interval.
        double GOLD = 0.381966;
        double TNY = 1e-10; // Defines absolute tolerance in regions near zero.

        int iter;
        double a, b;
        double d = 0d;
        double etemp;
        double fu = double.NaN;
        double fv = double.NaN;
        double fw = double.NaN;
        double fx = double.NaN;
        double p, q, r, tol1, tol2, u, v, w, x, xmid;
        double ax = br.a;
        double bx = br.b;
        double cx = br.c;
        double e = 0d;

        // +1 when looking for a minimum, -1 when looking for a maximum
        int extreme_type = br.extremeType();

        /* First, define the interval, left-most point first ...*/
        if (ax < cx)
        {
            a = ax;
        }
        else
        {
            a = cx;
        }
        /* ... and rightmost point has high x value ...*/
        if (ax > cx)
        {
            b = ax;
        }
        else
        {
            b = cx;
        }
        /* ... and bx is the current point to consider ...*/
        double arg1 = bx;
        v = arg1;
        w = arg1;
        x = arg1;

        // No exception handling is done here, unlike BrentDerivLocate, so an error in f propagates
        // to the caller.
        double temp = f.GetValueAt(x);
        fx = temp;
        fv = temp;
        fw = temp;

        for (iter = 1; iter <= maxiter; iter++)
        {
            xmid = 0.5 * (a + b);
            tol1 = tol * System.Math.Abs(x) + TNY;
            tol2 = 2 * tol1;

            /* THIS IS THE FINISH*/
            if (System.Math.Abs(x - xmid) <= tol2 - 0.5 * (b - a))
            {
                return x;
            }

            if (System.Math.Abs(e) > tol1)
            {
                /* Determine the parabolic fit*/
                r = (x - w) * (fx - fv);
                q = (x - v) * (fx - fw);
                p = (x - v) * q - (x - w) * r;
                q = 2 * (q - r);
                if (q > 0)
                {
                    p = -p;
                }
                q = System.Math.Abs(q);
                etemp = e;
                e = d;

                // The parabola is rejected if the step is not under half the step before last, or
                // if it lands outside the open interval (a, b).
                if (System.Math.Abs(p) > System.Math.Abs(0.5 * q * etemp)
                    || p <= q * (a - x) || p >= q * (b - x))
                {
                    /* Golden section step */
                    if (x > xmid)
                    {
                        e = a - x;
                    }
                    else
                    {
                        e = b - x;
                    }
                    d = GOLD * e;
                }
                else
                {
                    /* Parabolic step */
                    d = p / q;
                    u = x + d;
                    // A point within tol2 of an end is moved to a tol1 step toward the midpoint
                    // instead.
                    if (u - a < tol2 || b - u < tol2)
                    {
                        d = s_sign(tol1, xmid - x);
                    }
                }
            }
            else
            {
                if (x >= xmid)
                {
                    e = a - x;
                }
                else
                {
                    e = b - x;
                }
                d = GOLD * e;
            }

            if (System.Math.Abs(d) >= tol1)
            {
                u = x + d;
            }
            else
            {
                u = x + s_sign(tol1, d);
            }
            // Exactly one evaluation happens per iteration, which matches the stated expense.
            fu = f.GetValueAt(u);

            /* Update */
            if (extreme_type * (fu - fx) <= 0)
            {
                if (u >= x)
                {
                    a = x;
                }
                else
                {
                    b = x;
                }
                v = w;
                w = x;
                x = u;
                fv = fw;
                fw = fx;
                fx = fu;
            }
            else
            {
                if (u < x)
                {
                    a = u;
                }
                else
                {
                    b = u;
                }

                if (extreme_type * (fu - fw) <= 0 || w == x)
                {
                    v = w;
                    w = u;
                    fv = fw;
                    fw = fu;
                }
                else if (extreme_type * (fu - fv) <= 0 || v == x || v == w)
                {
                    v = u;
                    fv = fu;
                }
            }
        }

        throw new TooManyUniDimensionalIterationsException(x);
    }

}
