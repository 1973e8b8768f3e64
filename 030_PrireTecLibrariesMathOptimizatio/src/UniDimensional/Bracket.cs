using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional;

// Bracket -- Describes a bracket: class of Optimization Package.

/**
* Describes a bracket.
*<P>
* Objects of this class contain 6 fields:
* <code>a</code>, <code>b</code>, <code>c</code> and function values.
* The object is used to pass
* information between objects from other classes of this package.
*<P>
* The main purpose of <code>Bracket</code> is to pass
* points <b><code>a</code></b>, <b><code>b</code></b>, and
* <b><code>c</code></b> from a <code>BracketingAlgorithm</code> to a
* <code>LocateAlgorithm</code>.
*/
public class Bracket
{

    /**
    * First point of the bracket.
    */
    internal double a;

    /**
    * Middle point of the bracket.
    */
    internal double b;

    /**
    * Last point of the bracket.
    */
    internal double c;

    /**
    * The value of <code>f(a)</code>.
    */
    internal double voldg;

    /**
    * The value of <code>f(b)</code>.
    */
    internal double oldg;

    /**
    * The value of <code>f(c)</code>.
    */
    internal double g;

    /// <summary>
    /// +1 means minimum and -1 means maximum. Ties count as a minimum. Locate algorithms rely on
    /// this to choose the sign of every comparison.
    /// </summary>
    internal virtual int extremeType()
    {
        if (voldg < oldg)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
