namespace VELVATEC.Roadsoft.Core.Layer
{
    /// <summary>
    /// The namespace of the core layer helpers that the Sign filter builder imports; none of its members is called yet.
    /// </summary>
    public static class CoreLayerNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Core.Linking
{
    /// <summary>
    /// The namespace of the core linking helpers that the Sign filter builder imports; none of its members is called yet.
    /// </summary>
    public static class CoreLinkingNamespace
    {
    }
}
