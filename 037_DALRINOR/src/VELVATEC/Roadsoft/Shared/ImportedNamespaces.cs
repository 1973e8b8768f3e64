namespace VELVATEC.Roadsoft.Shared.DB
{
    /// <summary>
    /// The namespace of the shared database helpers that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class SharedDBNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.Reports
{
    /// <summary>
    /// The namespace of the shared report helpers that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class SharedReportsNamespace
    {
    }
}
