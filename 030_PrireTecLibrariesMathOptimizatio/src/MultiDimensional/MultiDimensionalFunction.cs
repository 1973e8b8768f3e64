/*
 * Describes a function of a vector that also reports its dimension count.
 */
namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
    public interface MultiDimensionalFunction : Function
    {
        double GetValueAtVector(double[] x);
        int GetNoDimensions();
    }
}
