namespace VELVATEC.Roadsoft.Shared.Extensions
{
    /// <summary>
    /// The namespace of the shared extension methods that the traffic signal module window (034) imports; none of its members is called yet.
    /// </summary>
    public static class SharedExtensionsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.ExtensionMethods
{
    /// <summary>
    /// The namespace of the shared extension methods that the traffic signal module window (034) imports; none of its members is called yet.
    /// </summary>
    public static class SharedExtensionMethodsNamespace
    {
    }
}
