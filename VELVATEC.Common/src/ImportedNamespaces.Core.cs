namespace VELVATEC.Core
{
    /// <summary>
    /// The namespace of the maker's core helpers that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class CoreNamespace
    {
    }
}
