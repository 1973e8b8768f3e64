namespace PrireTec.Libraries.Math.Optimization
{
    /// <summary>
    /// Common base of the functions a solver accepts: a UniDimensionalFunction or a
    /// MultiDimensionalFunction. EasySolver tells them apart by type.
    /// </summary>
    public interface Function
    {
    }
}
