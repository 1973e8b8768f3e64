/*
 * Takes a Bracket, a one-variable function, a tolerance and an iteration cap, and returns a
 * double.
 */
namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
    public interface LocateAlgorithm
    {
        double locate (Bracket br, UniDimensionalFunction f, double tol, int maxiter);
    }
}
