/*
 * Adds a method that gives a one-variable function's derivative at a point.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
    public interface Derivative : UniDimensionalFunction
    {
        double GetDerivativeAt(double x);
    }
}
