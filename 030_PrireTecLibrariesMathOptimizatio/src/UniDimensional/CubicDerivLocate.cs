using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

/**
* Cubic locating algorithm based on first-order derivative information.
*<P>
* The algorithm fits a cubic through the two ends of the interval using
* the function values and the first derivatives there, and moves one end
* of the interval to the extremum of the cubic.
*<P>
* An algorithm that also uses first derivative but may be more stable is
* {@link BrentDerivLocate} class.
*<P>
* EXPENSE: One calculation of the derivative and 1
* evaluation of the function is made per iteration.
*/
public class CubicDerivLocate : LocateAlgorithm
{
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
        int numDirection;
        int i;

        var sf = new SafeFunction(f);

        // Initialize with the points b and c of the bracket
        double ra = sf.fd(br.c);
        // This starts from the (b, c) pair, where rb is the left end and rc the right end of the
        // cubic. rvoldg holds f(c) and roldg holds f(b).
        double rvoldg = br.g;
        double roldg = br.oldg;
        double rb = br.b;
        double rc = br.c;
        double rc1 = sf.fd(br.b);
        double rNextPoint = double.PositiveInfinity;
        double rDerivative, rvNewFunValue, rvNewDervValue;
        double rDenominator;
        double rnexg;

        // If the derivatives at b and c have the same sign, use points a and b
        if (ra < 0 && rc1 < 0 && rvoldg < roldg || ra > 0 && rc1 > 0 && rvoldg > roldg)
        {
            rb = br.a;
            rc = br.b;
            rvoldg = br.oldg;
            roldg = br.voldg;
            ra = rc1;
            rc1 = sf.fd(rb);
            numDirection = br.extremeType();
        }
        else if (rc1 < 0)
        {
            numDirection = 1;
        }
        else if (rc1 > 0)
        {
            numDirection = -1;
        }
        else
        {
            // A zero derivative at b means b is already stationary.
            return rb;
        }

        for (i = 1; i <= maxiter; i++)
        {
            if (rb == rc)
            {
                break;
            }
            // Compute the cubic fit.
            rDerivative = numDirection * (3 * (roldg - rvoldg) / (rc - rb) + rc1 + ra);
            rDenominator = rDerivative * rDerivative - rc1 * ra;
            rDenominator = System.Math.Sqrt(rDenominator);
            // When the square overflows, the terms are scaled down by 1e150 before the square root
            // and scaled back up afterwards. If that still overflows, 1e200 is used. The square
            // root keeps the scaling exact: √(x²/s²)·s = x.
            if (rDenominator == Double.PositiveInfinity)
            {
                double temp2;
                double temp0 = rDerivative / 1e150;
                temp2 = temp0 * temp0;
                double temp4 = rc1 / 1e150;
                double temp7 = ra / 1e150;
                rDenominator = temp2 - temp4 * temp7;
                rDenominator = System.Math.Sqrt(rDenominator);
                rDenominator = rDenominator * 1e150;
                // Avoid a numeric infinity for the denominator calculation.
                if (rDenominator == Double.PositiveInfinity)
                {
                    temp0 = rDerivative / 1e200;
                    temp2 = temp0 * temp0;
                    temp4 = rc1 / 1e200;
                    temp7 = ra / 1e200;
                    rDenominator = temp2 - temp4 * temp7;
                    rDenominator = System.Math.Sqrt(rDenominator);
                    rDenominator = rDenominator * 1e200;
                }
            }

            rnexg = rNextPoint;
            if (rDenominator == 0 && ra == rc1)
            {
                break;
            }

            // This moves from c toward b by the fraction of (c - b) at which the cubic's
            // derivative vanishes.
            rNextPoint = rc - (numDirection * ra + rDenominator - rDerivative) * (rc - rb) /
                (numDirection * (ra - rc1) + 2 * rDenominator);

            // Sometimes the value of newpoint doesn't change any more...
            if (rNextPoint == rnexg)
            {
                break;
            }

            // Stop if the new point is not better than both ends.
            rvNewFunValue = sf.f(rNextPoint);
            // When the new value is no better than either end, the cubic has stopped making
            // progress, so the loop ends. The new point is returned even though it is not an
            // improvement.
            if (numDirection * (roldg - rvNewFunValue) >= 0 &&
                numDirection * (rvoldg - rvNewFunValue) >= 0)
            {
                break;
            }

            // Compute derivative for the new arg value
            rvNewDervValue = sf.fd(rNextPoint);

            // Pick the shortest interval - otherwise it will toggle between
            // the points...
            if (rc1 * rvNewDervValue < 0 || rc1 > 0 && rvNewDervValue > 0 &&
                ra > 0 && rvNewFunValue < roldg && rvNewFunValue < rvoldg &&
                rvoldg <= roldg || rc1 < 0 && rvNewDervValue < 0 && ra <
                    0 && rvNewFunValue > roldg && rvNewFunValue > rvoldg &&
                rvoldg >= roldg)
            {
                rc = rNextPoint;
                rvoldg = rvNewFunValue;
                ra = rvNewDervValue;
            }
            else
            {
                rb = rNextPoint;
                roldg = rvNewFunValue;
                rc1 = rvNewDervValue;
            }
        }

        // i exceeds maxiter only if the loop ran to its limit without any break.
        if (i > maxiter)
        {
            throw new TooManyUniDimensionalIterationsException(rNextPoint);
        }

        return rNextPoint;
    }
}
