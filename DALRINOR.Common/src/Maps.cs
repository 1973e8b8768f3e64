namespace DALRINOR.Common.Maps
{
    /// <summary>
    /// The namespace of the map helpers that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class MapsNamespace
    {
    }
}
