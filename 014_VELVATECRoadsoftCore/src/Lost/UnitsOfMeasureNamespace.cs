namespace VELVATEC.Roadsoft.Core.UnitsOfMeasure
{
    /// <summary>
    /// The namespace of the units of measure that the strategy network form names (alias UOM); none of its members is called yet.
    /// </summary>
    public static class UnitsOfMeasureNamespace
    {
    }
}
