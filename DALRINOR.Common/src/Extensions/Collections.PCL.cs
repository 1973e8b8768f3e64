namespace DALRINOR.Common.Extensions.Collections.PCL
{
    /// <summary>
    /// The namespace of the collection extension methods that the traffic count module manager imports; none of its members is called yet.
    /// </summary>
    public static class CollectionsExtensions
    {
    }
}
