namespace DALRINOR.Roadsoft.Shared.PCL.Storage
{
    /// <summary>
    /// The namespace of the shared storage types that the culvert form imports; none of its members is called yet.
    /// </summary>
    public static class SharedStorageNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.Features.Look
{
    /// <summary>
    /// The namespace of the shared look features that the culvert work order list imports; none of its members is called yet.
    /// </summary>
    public static class LookFeaturesNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.Statics
{
    /// <summary>
    /// The namespace of the shared statics that the sidewalk module manager imports; none of its members is called yet.
    /// </summary>
    public static class SharedStaticsNamespace
    {
    }
}
