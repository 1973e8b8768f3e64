namespace VELVATEC.Roadsoft.Road.OM.Utility
{
    /// <summary>
    /// The namespace of the road model's utilities that the strategy PASER chart imports; none of its members is called yet.
    /// </summary>
    public static class UtilityNamespace
    {
    }
}
