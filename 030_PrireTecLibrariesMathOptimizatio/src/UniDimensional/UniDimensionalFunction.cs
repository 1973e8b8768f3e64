/*
 * Describes a function of one real variable, evaluated through GetValueAt.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
    public interface UniDimensionalFunction : Function
    {
        double GetValueAt(double x);
    }
}
