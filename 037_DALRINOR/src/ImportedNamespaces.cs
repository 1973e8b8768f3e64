namespace DALRINOR.Roadsoft.Shared.DllInterfaces
{
    /// <summary>
    /// The namespace of the plug-in interfaces that the traffic count station form imports; none of its members is called yet.
    /// </summary>
    public static class DllInterfaces
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.Utilities
{
    /// <summary>
    /// The namespace of the shared utilities that the traffic count station form imports; none of its members is called yet.
    /// </summary>
    public static class SharedUtilities
    {
    }
}
