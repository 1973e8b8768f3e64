using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// BrentDerivLocate -- Brent algorithm with first-order derivative.

/**
* Brent locating algorithm with first-order derivative information.
*<P>
* The algorithm is the same as {@link BrentLocate}, but it uses
* secant steps based on the derivative values to propose new points and
* the sign of the derivative to choose the half of the interval when a
* bisection step is taken.
*<P>
* An algorithm that uses cubic approximations based on the derivative
* can be found in {@link CubicDerivLocate} class.
*<P>
* EXPENSE: One calculation of the function and one calculation of the
* derivative per iteration.
*/
public class BrentDerivLocate : LocateAlgorithm
{

    /*redefined sign */
    internal virtual double s_sign(double a, double b)
    {
        // This is the magnitude of a with the sign of b, where zero counts as positive. It is used
        // to force a minimum step of tol1 toward the midpoint.
        if (b >= 0)
        {
            return System.Math.Abs(a);
        }
        else
        {
            return -System.Math.Abs(a); // b < 0
        }

    }

    /**
    * Locates the minimum along a given bracket.
    *
    * @param br <code>Bracket</code> that contains the desired minimum.
    * Normally, <code>BracketingAlgorithm</code> classes should be employed
    * to obtain the bracket, even though it's possible to construct one based
    * on intuition.
    * @param f A <code>UniDimensionalFunction</code> function that also
    * implements <code>Derivative</code>.
    * @param tol The stopping bracket width tolerance
    * @param maxiter The maximum number of iterations
    *
    * @return The location of the minimum
    *
    * @see BrentLocate
    * @see CubicDerivLocate
    */
    public virtual double locate(Bracket br, UniDimensionalFunction f, double tol, int maxiter)
    {
        // The cast throws if f does not also implement Derivative.
        var d = (Derivative)f;
        int iter;
        bool ok1, ok2;
        double a, b;
        double deltax = 0d;
        double d1, d2;
        // The values start as NaN so that a failed evaluation, which is swallowed below, leaves
        // NaN rather than a stale number. Comparisons with NaN are false, which steers the update
        // branches.
        double du = double.NaN;
        double dv = double.NaN;
        double dw = double.NaN;
        double dx = double.NaN;
        double e = 0.0;
        double fu = double.NaN;
        double fv = double.NaN;
        double fw = double.NaN;
        double fx = double.NaN;
        double olde, tol1, tol2, u, u1, u2, v, w, x, xmid;

        double ZEPSMA = 100;
        double TNY = 1e-10; // Defines absolute tolerance in regions near zero.

        double ax = br.a;
        double bx = br.b;
        double cx = br.c;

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

        try
        {
            double temp = f.GetValueAt(x);
            fx = temp;
            fv = temp;
            fw = temp;
            double temp2 = d.GetDerivativeAt(x);
            dx = temp2;
            dv = temp2;
            dw = temp2;
        }
        catch (Exception)
        {
        }

        /*MAIN OPTIMIZATION LOOP*/
        for (iter = 1; iter <= maxiter; iter++)
        {
            xmid = 0.5 * (a + b);
            // This tolerance is relative to |x| plus an absolute floor TNY, so the search still
            // stops near x = 0.
            tol1 = tol * System.Math.Abs(x) + TNY;
            tol2 = 2.0 * tol1;
            /* THIS IS THE FINISH*/
            if (System.Math.Abs(x - xmid) <= tol2 - 0.5 * (b - a))
            {
                return x;
            }

            if (System.Math.Abs(e) > tol1)
            {
                /* Secant steps based on the derivatives at w and v */
                d1 = 2.0 * (b - a);
                d2 = d1;
                if (dw != dx)
                {
                    // This is a secant estimate of where the derivative is zero, using x together
                    // with w. It is skipped when both derivatives are equal, to avoid dividing by
                    // zero.
                    d1 = (w - x) * dx / (dx - dw);
                }
                if (dv != dx)
                {
                    d2 = (v - x) * dx / (dx - dv);
                }
                u1 = x + d1;
                u2 = x + d2;
                // A secant step is accepted only if it stays strictly inside (a, b) and moves
                // toward the extremum, that is, downhill for a minimum and uphill for a maximum.
                ok1 = (a - u1) * (u1 - b) > 0 && extreme_type * dx * d1 <= 0;
                ok2 = (a - u2) * (u2 - b) > 0 && extreme_type * dx * d2 <= 0;
                olde = e;
                e = deltax;

                if (ok1 || ok2)
                {
                    if (ok1 && ok2)
                    {
                        if (System.Math.Abs(d1) < System.Math.Abs(d2))
                        {
                            deltax = d1;
                        }
                        else
                        {
                            deltax = d2;
                        }
                    }
                    else if (ok1)
                    {
                        deltax = d1;
                    }
                    else
                    {
                        deltax = d2;
                    }

                    // The step must be under half of the step before last. Otherwise the steps are
                    // not shrinking and a bisection is taken instead.
                    if (System.Math.Abs(deltax) <= System.Math.Abs(0.5 * olde))
                    {
                        u = x + deltax;
                        if (u - a < tol2 || b - u < tol2)
                        {
                            deltax = s_sign(tol1, xmid - x);
                        }
                    }
                    else
                    { /* Bisection step ... */
                        // The sign of the derivative picks the half: a non-negative slope at x,
                        // scaled by extreme_type, means the extremum lies toward a.
                        if (extreme_type * dx >= 0)
                        {
                            e = a - x;
                        }
                        else
                        {
                            e = b - x;
                        }
                        deltax = 0.5 * e;
                    }
                }
                else
                {
                    if (extreme_type * dx >= 0)
                    {
                        e = a - x;
                    }
                    else
                    {
                        e = b - x;
                    }
                    deltax = 0.5 * e;
                }
            }
            else
            {
                if (extreme_type * dx >= 0)
                {
                    e = a - x;
                }
                else
                {
                    e = b - x;
                }
                deltax = 0.5 * e;
            }

            /* Point for the next evaluation.*/
            if (System.Math.Abs(deltax) >= tol1)
            {
                u = x + deltax;
                try
                {
                    fu = f.GetValueAt(u);
                }
                catch (Exception)
                {
                    fu = double.NaN;
                }
            }
            else
            {
                // Steps smaller than tol1 are raised to tol1, because nearer points cannot be told
                // apart from x.
                u = x + s_sign(tol1, deltax);

                try
                {
                    fu = f.GetValueAt(u);
                }
                catch (Exception)
                {
                    fu = double.NaN;
                }
                // If even the minimum step makes things worse, x is the best point within
                // tolerance.
                if (extreme_type * (fu - fx) > 0)
                { /* THIS IS THE FINISH IF THE MINIMUM STEP WORSENS THE FUNC.*/
                    return x;
                }
            }

            /* Derivative at the new point.*/
            try
            {
                du = d.GetDerivativeAt(u);
            }
            catch (Exception)
            {
                du = double.NaN;
            }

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
                fv = fw;
                dv = dw;
                w = x;
                fw = fx;
                dw = dx;
                x = u;
                fx = fu;
                dx = du;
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

                // w holds the second-best point and v the third-best. Duplicates of x are replaced
                // first so that the fits have distinct points.
                if (extreme_type * (fu - fw) <= 0 || w == x)
                {
                    v = w;
                    fv = fw;
                    dv = dw;
                    w = u;
                    fw = fu;
                    dw = du;
                }
                else if (extreme_type * (fu - fv) < 0 || v == x || v == w)
                {
                    v = u;
                    fv = fu;
                    dv = du;
                }
            }
        }

        /* Maximum number of iterations has been exceeded*/
        throw new TooManyUniDimensionalIterationsException(0d);
    }
}
