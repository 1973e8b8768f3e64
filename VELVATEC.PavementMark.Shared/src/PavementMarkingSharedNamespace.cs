namespace VELVATEC.Roadsoft.PavementMarking.Shared
{
    /// <summary>
    /// The namespace of the shared pavement marking helpers that the linear marking report engine imports; none of its members is called yet.
    /// </summary>
    public static class PavementMarkingSharedNamespace
    {
    }
}
