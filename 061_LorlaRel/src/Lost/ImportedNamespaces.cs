namespace LorlaRel.VisualEffects
{
    /// <summary>
    /// The namespace of the kernel's visual effects that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class VisualEffectsNamespace
    {
    }
}

namespace LorlaRel.Runtime
{
    /// <summary>
    /// The namespace of the kernel's runtime helpers that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class RuntimeNamespace
    {
    }
}
