namespace VELVATEC.Roadsoft.LinearPavementMark.OM
{
    /// <summary>
    /// The namespace of the linear pavement marking object model that LinearMarkDataManager imports;
    /// none of its members is called yet.
    /// </summary>
    public static class LinearPavementMarkOMNamespace
    {
    }
}
