using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// BracketingAlgorithm -- Parent class for the classes that
//    implement different algorithms for bracketing the location of a
//    minimum or a maximum in a uni-dimensional function.
/**
* A <code>BracketingAlgorithm</code> object is used to bracket minima or
* maxima of a <code>UniDimensionalFunction</code>.
*<P>
* Implementations can be found in the
* {@link AccelBracketing} and {@link AccelDerivBracketing} classes.
*/
[Serializable]
public abstract class BracketingAlgorithm
{

    /**
	* Finds the initial bracket, starting at <code>x</code> and moving
	* in the direction of <code>mindist</code>.
	*/
    protected internal abstract Bracket find_initial(double x, UniDimensionalFunction f, double mindist);

    /**
	* Expands the initial bracket until it brackets a minimum
	* (<code>extreme_type == +1</code>) or a maximum
	* (<code>extreme_type == -1</code>).
	*/
    protected internal abstract Bracket extend(Bracket br, UniDimensionalFunction f, double bparam, int extreme_type);

    /**
	* Given a <code>UniDimensionalFunction</code> and a starting point
	* along with a minimum allowable distance between bracket points,
	* this method returns a <code>Bracket</code> that brackets a
	* local optimum of the function in the direction of the minimum
	* allowable distance from the starting point.
	*<P>
	* This method calls <code>find_initial</code> and then
	* <code>extend</code> with <code>extreme_type</code>
	* determined by the initial bracket.
	*
	* @param x Starting argument in the search.
	* @param f Parameterized real-valued function.
	* @param mindist The minimum distance between bracket points and
	* the direction of moving from the given point.
	* @param bparam The expansion rate for <code>extend</code>
	*
	* @return The resulting <code>Bracket</code> that brackets the
	*	minimum or maximum, or <code>null</code> if no bracket was found.
	*/

    public virtual Bracket bracketUnidir(double x, UniDimensionalFunction f, double mindist, double bparam)
    {
        // If find_initial fails it returns null, and that null goes straight back to the caller
        // without extend being called.
        Bracket br = find_initial(x, f, mindist);
        if (br != null)
        {
            // The initial bracket's two values decide the search: f(a) < f(b) gives -1, so values
            // rise toward b and extend looks for a maximum. Otherwise it gives +1 and looks for a
            // minimum.
            var extreme_type = br.extremeType();
            return extend(br, f, bparam, extreme_type);
        }
        else
        {
            return br;
        }
    }

    /**
	* Given a <code>UniDimensionalFunction</code> and a starting point
	* along with a minimum allowable distance between bracket points,
	* this method returns a <code>Bracket</code> that brackets a
	* local minimum of the function.
	*<P>
	* The method calls <code>find_initial</code>; if the initial bracket
	* points towards a maximum, its ends are swapped. Then
	* <code>extend</code> is called to bracket a minimum.
	*
	* @param x Starting argument in the search.
	* @param f Parameterized real-valued function.
	* @param mindist The minimum distance between bracket points and
	* the direction of moving from the given point.
	* @param bparam The expansion rate for <code>extend</code>
	*
	* @return The resulting <code>Bracket</code> that brackets the
	*     minimum, or <code>null</code> if no bracket was found.
	*/

    public virtual Bracket bracketBidir(double x, UniDimensionalFunction f, double mindist, double bparam)
    {
        Bracket br = find_initial(x, f, mindist);
        if (br != null)
        {
            var extreme_type = br.extremeType();
            // Here the initial bracket points uphill, so a and b and their values are swapped.
            // Then a downhill pair always reaches extend, and extend only ever looks for a
            // minimum.
            if (extreme_type == -1)
            {
                double swap = br.a;
                br.a = br.b;
                br.b = swap;
                // The function values must be swapped along with the points. Otherwise voldg would
                // no longer be f(a), and the direction check in extend would throw.
                swap = br.voldg;
                br.voldg = br.oldg;
                br.oldg = swap;
                // After the swap f(a) >= f(b), so +1 agrees with what extremeType would now
                // report.
                extreme_type = 1;
            }
            return extend(br, f, bparam, extreme_type);
        }
        else
        {
            return br;
        }
    }

}
