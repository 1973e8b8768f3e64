namespace VELVATEC.Roadsoft.PavementMark.Shared
{
    /// <summary>
    /// The namespace of the shared pavement marking helpers that LinearMarkShapesUpdate and
    /// LinearMarkDataManager import; none of its members is called yet.
    /// </summary>
    public static class PavementMarkSharedNamespace
    {
    }
}
