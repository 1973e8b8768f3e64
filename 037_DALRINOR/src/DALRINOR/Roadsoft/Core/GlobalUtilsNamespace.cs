namespace DALRINOR.Roadsoft.Core.GlobalUtils
{
    /// <summary>
    /// The namespace of the global Roadsoft helpers that the sidewalk settings import; none of its members is called yet.
    /// </summary>
    public static class GlobalUtilsNamespace
    {
    }
}
