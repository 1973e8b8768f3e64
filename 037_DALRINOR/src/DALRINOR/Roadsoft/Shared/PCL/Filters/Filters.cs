namespace DALRINOR.Roadsoft.Shared.PCL.Filters
{
    /// <summary>
    /// The namespace of the shared filter types that the core's View imports; none of its members is called yet.
    /// </summary>
    public static class SharedFilters
    {
    }
}
