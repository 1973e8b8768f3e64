/*
 * Extends a multidimensional function with a gradient returned at a given vector.
 */
namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
    public interface Gradient : MultiDimensionalFunction
    {
        double[] GetGradientAtVector(double[] x);
    }
}
