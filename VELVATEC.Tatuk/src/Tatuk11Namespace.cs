namespace DALRINOR.Tatuk11
{
    /// <summary>
    /// The namespace of the map kernel helpers that the intersection module manager and the MIRE export import;
    /// none of its members is called yet.
    /// </summary>
    public static class Tatuk11Namespace
    {
    }
}
